/*
 * Shows a bottom-right grid of clickable icons, one slot per DrivewayIcon value; clicking one
 * moves the player to a grid square stored for that slot. Static Enable and Disable overloads
 * change the slot flags, textures and locations on the registered instance, and do nothing if
 * there is no instance. Update can post a screen-space tutorial indicator. OnGUI draws the enabled
 * buttons, handles clicks and rebuilds the rectangles that OccludesPosition checks, after Start
 * has registered the component as a cursor occluder.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Alerts")]
public class Alerts : MonoBehaviour, ICursorOccluding {


	/// <summary>
	/// Only the first Alerts to run Awake is stored here; later ones never replace it.
	/// </summary>
	public static Alerts instance;	
	/// <summary>
	/// enabledIcons, icons and npcLocations are parallel arrays indexed by (int)DrivewayIcon, so
	/// each must cover every slot index that gets enabled.
	/// </summary>
	public bool[] enabledIcons;
	public Texture2D[] icons;
	public Vector2[] npcLocations;
	public Texture2D cashSymbol;
	public Texture2D angrySymbol;
	public GUIStyle visitNPCButtonStyle;

	/// <summary>
	/// Set when Update posts the tutorial indicator; while true, a click can move the player even
	/// when MOVEMENT is not allowed.
	/// </summary>
	private bool alertIndicator;
	/// <summary>
	/// Holds the button rectangles from the last OnGUI pass, which is what OccludesPosition tests
	/// against.
	/// </summary>
	private List<Rect> buttonRects = new List<Rect>();


	void Start() {
		InterfaceStates.RegisterCursorOcclusion(this);
	}

	void Awake() {
		if (!instance) {
			instance = this;
		}
	}

	public static void Enable(DrivewayIcon type) {
		if (!instance || instance.enabledIcons == null) {
			return;
		}
		instance.enabledIcons[(int)type] = true;
	}

	public static void Enable(DrivewayIcon type, Texture2D icon) {
		if (!instance || instance.enabledIcons == null) {
			return;
		}
		instance.icons[(int) type] = icon;
		instance.enabledIcons[(int)type] = true;

	}
	
	/// <summary>
	/// Stores the icon and flag before the location, so the slot is already enabled when the
	/// location is written.
	/// </summary>
	public static void Enable(DrivewayIcon type, Texture2D icon, IntVector2 loc) {
		if (!instance || instance.enabledIcons == null) {
			return;
		}
		Enable(type, icon);
		instance.npcLocations[(int)type] = loc;
	}

	public static void Disable(DrivewayIcon type) {
		if (!instance || instance.enabledIcons == null) {
			return;
		}
		instance.enabledIcons[(int)type] = false;
	}

	protected void Update() {
		if (!InterfaceStates.AllowedAction(InterfaceAction.SHOWGAMEGUI)) {
			return;
		}
		
		int count = 0;
		foreach (bool b in enabledIcons) {
			if (b) {
				count++;
			}
		}
		if (count == 0) {
			return;
		}
		// Bottom-right 100x100 cell with a 10 px margin; on a 1920x1080 screen it is x=1810,
		// y=970. Update never moves it, so the indicator always goes to the centre of this first
		// cell.
		Rect r = new Rect(Screen.width - 100 - 10, Screen.height - 100 - 10, 100, 100);
		for (int i = 0; i < enabledIcons.Length; i++) {
			if (enabledIcons[i]) {
				// The hint only appears after day 2, and only while Tutorials.ShowTip allows the
				// "carbuttons" tip.
				if (TimeManager.instance && TimeManager.instance.day > 2 && Tutorials.ShowTip("carbuttons")) {
					Vector2 v = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
					ScreenspaceIndicatorManager.AddIndicator(v);
					alertIndicator = true;
				}
			}
		}
	}

	void OnGUI() {
		if (!InterfaceStates.AllowedAction(InterfaceAction.SHOWGAMEGUI)) {
			return;
		}
		
		int count = 0;
		foreach (bool b in enabledIcons) {
			if (b) {
				count++;
			}
		}
		if (count == 0) {
			return;
		}
		GUI.skin = GraveyardGUI.skin;
		// Once no tip is showing, the tutorial exemption from the movement lock ends.
		if (!Tutorials.instance.showingTip) {
			alertIndicator = false;
		}
		int row = 0;
		buttonRects.Clear();
		if (enabledIcons == null) {
			return;
		}
		// Buttons fill two per row, right to left, then go up a row. With slots 0, 1 and 3
		// enabled, they land at x=W-110, W-210, then W-110 one row higher (y=H-210).
		Rect r = new Rect(Screen.width - 100 - 10, Screen.height - 100 - 10, 100, 100);
		for (int i = 0; i < enabledIcons.Length; i++) {
			if (enabledIcons[i]) {
				row++;
				buttonRects.Add(r);
				if (GUI.Button(r, icons[i], visitNPCButtonStyle)) {
					IntVector2 v = npcLocations[i];
					// When movement is locked but the tutorial indicator is active, the click also
					// closes the tip popup, so the tutorial moves on.
					if (InterfaceStates.AllowedAction(InterfaceAction.MOVEMENT) || alertIndicator) {
						if (!InterfaceStates.AllowedAction(InterfaceAction.MOVEMENT) && Tutorials.instance) {
							Tutorials.instance.DeactivatePopup();
							Tutorials.instance.showingTip = false;
						}
						Tools.instance.MoveAppropriatelyToSquare(Grid.GetSquare(v));
						ScreenspaceIndicatorManager.ClearAllIndicators();
						alertIndicator = false;
					}
				}
				// Slots 2 and 4 get a pulsing overlay; sin*0.5+1 scales the white tint between 0.5
				// and 1.5. It is drawn on Repaint only.
				if (i == 2 && Event.current.type == EventType.Repaint) {
					GUI.color = Color.white * (Mathf.Sin(Time.realtimeSinceStartup * 3) * 0.5f + 1.0f);
					GUI.Label(r, cashSymbol);
					GUI.color = Color.white;
				}
				if (i == 4 && Event.current.type == EventType.Repaint) {
					GUI.color = Color.white * (Mathf.Sin(Time.realtimeSinceStartup * 3) * 0.5f + 1.0f);
					GUI.Label(r, angrySymbol);
					GUI.color = Color.white;
				}
				if (row == 2) {
					row = 0;
					r.x = Screen.width - 100 - 10;
					r.y -= 100;
				} else {
					r.x -= 100;
				}
			}
		}
	}

	/// <summary>
	/// Returns true if the point is inside any button drawn in the last OnGUI pass.
	/// </summary>
	public bool OccludesPosition(Vector2 v) {
		foreach (Rect r in buttonRects) {
			if (r.Contains(v)) {
				return true;
			}
		}
		return false;
	}
}
