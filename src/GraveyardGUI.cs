/*
 * Shared immediate-mode GUI helpers that read a static skin, texture and two strings set through
 * InitializeStatics. They draw horizontal rules, like/dislike rows with cash bonuses, a markup
 * row, a mouse hit test, and a toolbar whose selected button can be clicked again to clear the
 * selection.
 */
using UnityEngine;

[AddComponentMenu("Interface/Graveyard GUI")]
public class GraveyardGUI : MonoBehaviour {
	
	public static GUISkin skin;
	public static Texture everythingElse;
	
	static string normalItemsString;
	static string normalMarkupString;
	
	/// <summary>
	/// Must run before EverythingElse, which translates the stored strings; Alerts also assigns
	/// this skin to GUI.skin.
	/// </summary>
	public static void InitializeStatics(GUISkin skin, string normalItemsString, string normalMarkupString) {
		GraveyardGUI.skin = skin;
		GraveyardGUI.normalItemsString = normalItemsString;
		GraveyardGUI.normalMarkupString = normalMarkupString;
	}
	
	/// <summary>
	/// Three empty labels styled by name, so the active GUI.skin must define the
	/// HorizontalRuleLeft, HorizontalRuleCenter and HorizontalRuleRight styles.
	/// </summary>
	public static void HorizontalRule() {
		GUILayout.BeginHorizontal();
		GUILayout.Label("", "HorizontalRuleLeft");
		GUILayout.Space(5);
		GUILayout.Label("", "HorizontalRuleCenter");
		GUILayout.Space(5);
		GUILayout.Label("", "HorizontalRuleRight");
		GUILayout.EndHorizontal();
	}
	
	/// <summary>
	/// Draws one row per item. The red X is added on Repaint only, because
	/// GUILayoutUtility.GetLastRect gives the icon's real rectangle only after layout.
	/// </summary>
	public static void IconLikesList(SquareItemType[] list, bool likes, bool verbose, Job job) {
		foreach (SquareItemType it in list) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(it.Icon, "ResizableWell", GUILayout.Width(50), GUILayout.Height(50));
			if (!likes && Event.current.type == EventType.Repaint) {
				Rect r = GUILayoutUtility.GetLastRect();
				GUI.Label(r, "", "redX");
			}
			// Verbose rows put a 200 px description beside a large bonus; compact rows stack the
			// short name over a small bonus.
			if (verbose) {
				if (likes) {
					GUILayout.Label(Localization.Translate(it.LikeDescription), GUILayout.Width(200f));
					GUI.color = Color.green;
					GUILayout.Label("+\u00A0" + Localization.Cash(Value.ScoreItem(it, job)), "BonusLarge");
					GUI.color = Color.white;
				} else {
					GUILayout.Label(Localization.Translate(it.DislikeDescription), GUILayout.Width(200f));
					GUI.color = Color.red;
					// Disliked items negate the score for display, so a ScoreItem of -30 prints as
					// "-" and Cash(30); the non-breaking space keeps the sign with the amount.
					GUILayout.Label("-\u00A0" + Localization.Cash(-Value.ScoreItem(it, job)),"BonusLarge");
					GUI.color = Color.white;
				}
			} else {
				GUILayout.BeginVertical();
				if (likes) {
					GUILayout.Label(Localization.Translate(it.ShortName));
					GUI.color = Color.green;
					GUILayout.Label("+\u00A0" + Localization.Cash(Value.ScoreItem(it, job)), "BonusSmall");
					GUI.color = Color.white;
				} else {
					GUILayout.Label(Localization.Translate(it.ShortName));
					GUI.color = Color.red;
					GUILayout.Label("-\u00A0" + Localization.Cash(-Value.ScoreItem(it, job)), "BonusSmall");
					GUI.color = Color.white;
				}
				GUILayout.EndVertical();
			}
			GUILayout.EndHorizontal();
		}
	}
	
	public static void EverythingElse(bool verbose) {
		// The default percent comes from the difficulty markupMultiplier, so 0.25 shows as 25 %.
		EverythingElse(verbose, Difficulty.Get().markupMultiplier * 100f);
	}
	
	public static void EverythingElse(bool verbose, float percent) {
		GUILayout.BeginHorizontal();
		GUILayout.Label(everythingElse, "ResizableWell", GUILayout.Width(50), GUILayout.Height(50));
		if (verbose) {
			GUILayout.Label(Localization.Translate(normalItemsString), GUILayout.Width(200f));
			GUILayout.Label(percent + "\u00A0%","BonusLarge");
		} else {
			GUILayout.BeginVertical();
			GUILayout.Label(Localization.Translate(normalMarkupString));
			GUILayout.Label(percent + "\u00A0%", "BonusSmall");
			GUILayout.EndVertical();
		}
		GUILayout.EndHorizontal();
	}
	
	
	/// <summary>
	/// Flips the mouse y from bottom-left to GUI top-left coordinates and tests the rect shifted by
	/// offset. The comparisons are strict, so points on the edge count as outside.
	/// </summary>
	public static bool MouseOver(Rect r, IntVector2 offset) {
		int mouseX, mouseY;
		mouseX = (int)Input.mousePosition.x;
		mouseY = Screen.height - (int)Input.mousePosition.y;
		if (mouseX > r.x + offset.x && mouseX < r.x + r.width + offset.x && mouseY > r.y + offset.y && mouseY < r.y + r.height + offset.y) {
			return true;
		}
		return false;
	}
			
	/// <summary>
	/// Clicking the selected button returns -1, and clicking any other returns its index. The
	/// selected style copies onNormal into the normal, hover and focused states, so it looks
	/// pressed whatever the mouse does.
	/// </summary>
	public static int DeselectToolbar(int selection, GUIContent[] contents, GUIStyle style, params GUILayoutOption[] options) {
		GUILayout.BeginHorizontal();
		GUIStyle selected = new GUIStyle(style);
		selected.onFocused = selected.focused = selected.onHover = selected.hover = selected.normal = selected.onNormal;
		for (int i = 0; i < contents.Length; i++) {
			if (GUILayout.Button(contents[i], selection == i ? selected : style)) {
				if (selection == i) {
					selection = -1;
				} else {
					selection = i;
				}
			}
		}
		GUILayout.EndHorizontal();
		return selection;
	}
	
	public static int DeselectToolbar(int selection, string[] texts, GUIStyle style) {
		return DeselectToolbar(selection, TempContent(texts), style);
	}
	
	public static int DeselectToolbar(int selection, string[] texts) {
		return DeselectToolbar(selection, TempContent(texts), GUI.skin.button);
	}
	
	/// <summary>
	/// Wraps each string in a new GUIContent, keeping the same order so the indices match.
	/// </summary>
	static GUIContent[] TempContent(string[] texts) {
		GUIContent[] retval = new GUIContent[texts.Length];
		for (int i = 0; i < texts.Length; i++) {
			retval[i] = new GUIContent(texts[i]);
		}
		return retval;
	}
}
