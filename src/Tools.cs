/*
 * Runs the player's toolbar: it owns the tool list, routes mouse input to the current tool and
 * draws the bottom-left HUD. Awake stores the single instance that static callers such as
 * FlashLithode use, and Start registers it as a cursor occluder. Each Update intersects the mouse
 * ray with the ground plane, lets the current Tool show its selection and passes it presses, drags
 * and releases. OnGUI rebuilds the screen rects that OccludesPosition tests, and SwitchTool calls
 * OnSwitchAway and OnSwitchTo around each change of tool.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections.Generic;
using System.Collections;

[AddComponentMenu("Interface/Tools")]
public class Tools : MonoBehaviour, ICursorOccluding, IMouseMover {
    /// <summary>
    /// Seconds of lithode glow left: FlashLithode sets it to 1, Update counts it down, and OnGUI
    /// draws the glow while it is above zero.
    /// </summary>
    public static float lithodeFlashTimer = 0.0f;
    public Tool[] tools;
    /// <summary>
    /// Parallel to tools by index: Update and OnGUI read enabledTools[i] for every tool, so it
    /// needs at least as many entries. Disabled tools get no button and no number key.
    /// </summary>
    public bool[] enabledTools;
    public float selectionDistance = 1.0f;
    /// <summary>
    /// Update hides the tool selection while the player's idle time is below this, so the highlight
    /// shows only once the player has stood still that long.
    /// </summary>
    public float selectionDelay = 1.0f;
    public float selectionFadeDuration = 1.0f;
    public AudioClip cantUseToolAudioClip;
    public Color cantUseSelectionColor = new Color(1.0f, 0.5f, 0.5f);
    public Color specialSelectionColor;
    public Texture[] MedalGraphics;
    public Texture[] NoMedalGraphics;
    public GUIStyle medalStyle;
    public GUIStyle cashRegisterStyle;
    public GUIStyle clockTextStyle;
    public GUIStyle lithodeTextStyle;
        
    public Tool CurrentTool {
        get {
            return tools[currentTool];
        }
    }

    public Vector2 cashOffset = new Vector2(300f, -0f);
    public Vector2 lithodeOffset = new Vector2(-0f, 30f);
    public Rect stockOffset = new Rect(0f, 0f, 33f, 33f);
    public Rect dayOffset = new Rect(0f, 0f, 120f, 24f);
    public Texture structureStockIcon;
    public Texture flowerStockIcon;
    public Texture headstoneStockIcon;
    public GUIStyle stockButton;
    
    public Color[] repBarHues = new Color[9] {
        new Color(1.00f, 0.00f, 0.00f),
        new Color(1.00f, 0.20f, 0.00f),
        new Color(1.00f, 0.40f, 0.00f),
        new Color(1.00f, 0.60f, 0.00f),
        new Color(1.00f, 0.80f, 0.00f),
        new Color(1.00f, 1.00f, 0.00f),
        new Color(0.75f, 1.00f, 0.00f),
        new Color(0.50f, 1.00f, 0.00f),
        new Color(0.25f, 1.00f, 0.00f)
    };
    
    bool barFlash = false;
    
    public RenderTexture clock;
    public Texture lithodeGlow;
    public Texture lithodeIndic;
    public Rect lithodeGlowRect = new Rect(0, 0, 0, 0);
    public Rect lithodeIndicRect = new Rect(0, 0, 0, 0);

    /// <summary>
    /// y is measured up from the screen's bottom edge: on a 600-pixel screen, the default rect
    /// covers y 420 to 600 once OnGUI converts it.
    /// </summary>
    public Rect toolbarOcclusionGap = new Rect(0, 0, 220, 180);
    private Rect absToolbarOcclusionGap;
    public Rect zoomButtonRect = new Rect(0, 180, 220 + 36, 36);

    public AudioClip[] lithodeCollectSounds;
    public float lithodePitchIncrease = 2.0f;
    /// <summary>
    /// Shared across flashes: with the default increase of 2, the first flash plays at pitch 3, and
    /// a second flash before the glow ends plays at 5.
    /// </summary>
    static float lithodePitch = 1.0f;
    public AudioSource lithodeAudioPlayer;
    
    public Map mapToShow;
    
    // Margins around the subtool popup within which the mouse may move
    // without cancelling the subtool selection.
    public Vector2 subtoolSafeAreaMargins = new Vector2(15, 15);

    public float cantUseDelay = 0.75f;
    private float lastUsed = 0.0f;

    /// <summary>
    /// Index of the tool whose subtool popup is open, or -1 when no popup is open.
    /// </summary>
    private int selecting = -1;
    private Rect popupRect;
    private Rect selectedPosition;    
    public float toolbarPaddingLeft = 45;
    public float toolbarPaddingBottom = 14;
    public Vector2 toolbarSize = new Vector2(30, 30);
    public int clockSizeX = 50;
    public int clockSizeY = 50;
    private Rect toolbarRect;
    private Rect zombRect;
    private Rect medalRect;
    private Rect stockRect;
    public int maxMoneyDigits = 8;
    public int maxLithodeDigits = 2;
    public int spaceBetweenLithodeDigits = 20;

    private int currentTool;
    private Vector2 toolButtonSize;
    public int tutorialIndex = 0;
    private bool shovelTutorialShown = false;
    
    /// <summary>
    /// Null squares are ignored, and a tutorial that forbids walking blocks every move. Special
    /// squares are approached from beside them and remembered so that Arrived can trigger them;
    /// other squares are walked onto directly.
    /// </summary>
    public void MoveAppropriatelyToSquare(Square targetSquare) {
        if(!targetSquare) {
            return;
        }
        if (Tutorials.instance && Tutorials.instance.ShowTutorials() && !Tutorials.isAllowedToWalk)
            return;

        if(targetSquare.Special) {
            if(MoveControllerPathfinder.instance) {
                MoveControllerPathfinder.instance.MoveNextToSquare(targetSquare, this);
            }
            specialTarget = targetSquare;
        } else if(MoveControllerPathfinder.instance) {
            MoveControllerPathfinder.instance.MoveToSquare(targetSquare);
        }
    }

    bool fakeNoToolSelected = false;

    /// <summary>
    /// Ground plane at y = 0, facing up; the mouse ray is intersected with it to find the world
    /// point under the cursor.
    /// </summary>
    private Plane worldPlane = new Plane(Vector3.up, Vector3.zero);
    
    void Update() {
        // The lithode flash runs out with the game's time, and the pickup sound's pitch goes back to 1.
        if (lithodeFlashTimer > 0) {
            lithodeFlashTimer -= Time.deltaTime;
            if (lithodeFlashTimer <= 0) {
                lithodeAudioPlayer.pitch = lithodePitch = 1.0f;
            }
        }
        // A tool the tutorial forbids is replaced by tool 0, subtool 0, and this is rechecked
        // every frame.
        if (!Tutorials.AllowedToPickTool(tools[currentTool].ShortName)) {
            this.SwitchTool(0,0);
        }

        Square selected = null;
        // While the cursor is over occluding UI, selected stays null, so the clicks handled below
        // do not reach the tool.
        if(!InterfaceStates.CursorOccluded && InterfaceStates.AllowedAction(InterfaceAction.TOOLS)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float enterDist = 0.0f;
            worldPlane.Raycast(ray, out enterDist);
            Vector3 worldPoint = ray.GetPoint(enterDist);
            selected = tools[currentTool].ShowSelection(worldPoint);
        }
        
        //Mouse Downs and Drags are exclusive of free choice of movement, and unless we're on free space,
        // which means the interface is not blocking our input, how can we say we want to go anywhere?
        // Mouse Ups get handled a bit more flexibly.
        if(Input.GetMouseButtonDown(0) && selected) {
            // The flag ties drags and releases to a press that started on a valid square.
            mouseDown = true;
            tools[currentTool].MouseDown(selected);
        }
        if(Input.GetMouseButton(0) && mouseDown) {
            if(mouseDown) {
                tools[currentTool].MouseDrag(selected);
            }
        }
        if(Input.GetMouseButtonUp(0)) {
            if(selected && mouseDown) {
                // A false result means the tool leaves movement to Tools, so the player walks to
                // the square, as happens with Walk.
                if(!tools[currentTool].MouseUp(selected)) {
                    MoveAppropriatelyToSquare(selected);
                }
            }
            mouseDown = false;
        }
        
        // Right-click moves the player whatever the current tool is, as long as movement is
        // allowed.
        if(Input.GetMouseButtonUp(1) && selected && InterfaceStates.AllowedAction(InterfaceAction.MOVEMENT)) {
            MoveAppropriatelyToSquare(selected);
        }
        if(InterfaceStates.AllowedAction(InterfaceAction.TOOLS) && Player.moveController.IdleTime < selectionDelay) {
            GridSelection.HideSelection(GridSelection.Layer.Tool);
        }
        
        // implicitly cancel selection if the mouse moves out of the subtool rect.
        if(selecting > -1) {
            Rect expanded = popupRect;
            expanded.x -= subtoolSafeAreaMargins.x;
            expanded.y -= subtoolSafeAreaMargins.y;
            expanded.width += subtoolSafeAreaMargins.x * 2;
            // Only the top and sides get the margin; the bottom is pushed 1000 pixels down so the
            // cursor can travel back over the toolbar button. For example, a popup at x 45, y 390,
            // 30 wide with 15-pixel margins is kept open for x 30 to 90, from y 375 downward.
            expanded.height += 1000; // account for cursor gap
            Vector2 mousePos = Input.mousePosition;
            mousePos.y = Screen.height - mousePos.y;
            if(!expanded.Contains(mousePos)) {
                selecting = -1;
            }
        }

        //Key tool switches
        for (int i = 0; i < tools.Length; i++) {
            // Keys 1, 2 and 3 pick tools 0, 1 and 2, and each tool keeps its current subtool.
            if (enabledTools[i] && Input.GetKeyDown((i + 1).ToString()) && (Tutorials.AllowedToPickTool(tools[i].name))) {
                SwitchTool(i, tools[i].SubtoolIndex);
            }
        }
       
    }

    public static void FlashLithode() {
        lithodeFlashTimer = 1.0f;
        // Pitch rises by lithodePitchIncrease on every flash while the flash runs; Update puts it back at 1 when it runs out.
        lithodePitch += instance.lithodePitchIncrease;
        instance.lithodeAudioPlayer.pitch = lithodePitch;
        instance.lithodeAudioPlayer.PlayOneShot(instance.lithodeCollectSounds[Randomx.Index(instance.lithodeCollectSounds)]);
    }

    public static Tools instance;

    public static bool indicateLithodes;
    
    /// <summary>
    /// IMouseMover callback for when MoveNextToSquare reaches a special square; specialTarget stays
    /// set after the call.
    /// </summary>
    public void Arrived() {
        if(specialTarget) {
            Debug.Log("Tools IMouseMover calling special on special target square.");
            specialTarget.CallSpecial();
        }
    }
    
    public void Failed() {
    }

    void Awake() {
        instance = this;
    }

    // TimeManager.Awake clears the occluders, so Tools registers once the scene is awake, like Alerts.
    void Start() {
        InterfaceStates.RegisterCursorOcclusion(this);
    }

    /// <summary>
    /// v is in GUI coordinates with a top-left origin, and the rects tested are the ones built on
    /// the last OnGUI pass.
    /// </summary>
    public bool OccludesPosition(Vector2 v) {
        return absToolbarOcclusionGap.Contains(v) || toolbarRect.Contains(v) || (selecting > -1 && popupRect.Contains(v));
    }

    // The toolbar gap sits in the bottom left corner: the day and time at its top, the tool buttons in a row at its
    // bottom, a tool's subtool popup stacked above its button.
    void OnGUI() {
        GUI.skin = GraveyardGUI.skin;
        absToolbarOcclusionGap = new Rect(toolbarOcclusionGap.x, Screen.height - toolbarOcclusionGap.y - toolbarOcclusionGap.height,
                                          toolbarOcclusionGap.width, toolbarOcclusionGap.height);
        // For example, a TimeOfDay of 45300 gives 755 minutes, shown as 12:35.
        int minutes = (int)(TimeManager.TimeOfDay / 60);
        GUI.Label(new Rect(absToolbarOcclusionGap.x + dayOffset.x, absToolbarOcclusionGap.y + dayOffset.y, dayOffset.width, dayOffset.height),
                  Localization.Translate(dayString) + " " + TimeManager.instance.day + " " + (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00"),
                  clockTextStyle);
        // The cash register and the lithode display sit at their offsets from the toolbar gap.
        GUI.Label(new Rect(absToolbarOcclusionGap.x + cashOffset.x, absToolbarOcclusionGap.y + cashOffset.y, 150, 24),
                  Localization.Cash(JobManager.instance.money), cashRegisterStyle);
        Rect lithodeRect = new Rect(absToolbarOcclusionGap.x + lithodeOffset.x, absToolbarOcclusionGap.y + lithodeOffset.y, 24, 24);
        // While a lithode flash runs, its glow is drawn under the lithode display, at lithodeGlowRect from it.
        if (lithodeFlashTimer > 0) {
            GUI.Label(new Rect(lithodeRect.x + lithodeGlowRect.x, lithodeRect.y + lithodeGlowRect.y, lithodeGlowRect.width, lithodeGlowRect.height), lithodeGlow);
        }
        GUI.Label(lithodeRect, lithodeIndic);
        GUI.Label(new Rect(lithodeRect.xMax, lithodeRect.y, 60, 24), Player.lithodes.ToString(), lithodeTextStyle);
        // Without SHOWGAMEGUI, the toolbar, popup and cursor are not drawn, and toolbarRect keeps
        // its last value for OccludesPosition.
        if (!InterfaceStates.AllowedAction(InterfaceAction.SHOWGAMEGUI)) {
            return;
        }
        // Starts with zero width at the left padding and widens by one button per enabled tool:
        // three enabled 30-pixel tools span x 45 to 135.
        toolbarRect = new Rect(toolbarPaddingLeft, Screen.height - toolbarPaddingBottom - toolbarSize.y, 0, toolbarSize.y);
        for (int i = 0; i < tools.Length; i++) {
            if (!enabledTools[i]) {
                continue;
            }
            Rect button = new Rect(toolbarRect.xMax, toolbarRect.y, toolbarSize.x, toolbarSize.y);
            toolbarRect.width += toolbarSize.x;
            if (GUI.Button(button, Localization.Translate(tools[i].fullName)) && InterfaceStates.AllowedAction(InterfaceAction.TOOLS)
                && Tutorials.AllowedToPickTool(tools[i].name)) {
                // Clicking the tool whose popup is open closes the popup; a tool with several
                // subtools opens it, and any other tool is switched to at once.
                if (selecting == i) {
                    CancelSelectSubtool();
                } else if (tools[i].SubtoolCount > 1) {
                    // The popup stacks one row per subtool directly above the button: with the
                    // button at y 556 and three 30-pixel rows, it spans y 466 to 556.
                    popupRect = new Rect(button.x, button.y - toolbarSize.y * tools[i].SubtoolCount, toolbarSize.x, toolbarSize.y * tools[i].SubtoolCount);
                    // selecting is set only after a frame, so the popup is first drawn on a later
                    // OnGUI pass than the click.
                    StartCoroutine(StartSelectSubtool(i));
                } else {
                    SwitchTool(i, tools[i].SubtoolIndex);
                }
            }
        }
        if (selecting > -1) {
            string[] names = tools[selecting].SubtoolNames;
            for (int j = 0; j < names.Length; j++) {
                if (GUI.Button(new Rect(popupRect.x, popupRect.y + j * toolbarSize.y, popupRect.width, toolbarSize.y), Localization.Translate(names[j]))) {
                    // Switches a frame later, using whatever selecting holds at that point;
                    // SwitchTool then closes the popup.
                    StartCoroutine(FinishSelectSubtool(j));
                }
            }
        }
        // The cursor the selection asks for is drawn at the mouse.
        if (CursorManager.current) {
            GUI.Label(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 32, 32), CursorManager.current);
        }
    }
    
    public void SwitchTool(int toolIndex, int subtoolIndex) {
        SwitchTool(toolIndex, subtoolIndex, false);
    }

    public void SwitchTool(int toolIndex, int subtoolIndex, bool ignoreWalkSwitching) {
        // While the player holds something, only the GameObjects named Hand or Walk can be chosen;
        // any other request is dropped and nothing changes.
        if(Player.holding != null && tools[toolIndex].name != "Hand" && tools[toolIndex].name != "Walk") {
            return;
        }

        // Walk.OnSwitchTo reads this flag, so reselecting Walk while Walk is current toggles
        // between person and tractor; ignoreWalkSwitching suppresses that.
        if (tools [currentTool].name == "Walk" && !ignoreWalkSwitching) {
            switchedFromWalk = true;
        } else {
            switchedFromWalk = false;
        }

        // The old tool is notified first, then the new tool receives the chosen subtool's name, so
        // subtoolIndex must lie within that tool's subtools.
        tools[currentTool].OnSwitchAway();
        currentTool = toolIndex;
        selecting = -1;
        tools[currentTool].OnSwitchTo(tools[currentTool].SubtoolNames[subtoolIndex]);
    }

    /// <summary>
    /// Points at tool 0 without calling OnSwitchAway or OnSwitchTo.
    /// </summary>
    public void SelectNoTool() {
        currentTool = 0;
        fakeNoToolSelected = true;
    }
    
    public void SwitchTool(string name) {
        SwitchTool (name, false);
    }

    /// <summary>
    /// Matches GameObject names and switches to subtool 0 of each match; if nothing matches,
    /// nothing changes.
    /// </summary>
    public void SwitchTool(string name, bool ignoreWalkSwitching) {
        for(int i = 0; i < tools.Length; i++) {
            if(tools[i].name == name) {
                SwitchTool(i, 0, ignoreWalkSwitching);
            }
        }
    }
    
    public void EnableTool(string name) {
        for(int i = 0; i < tools.Length; i++) {
            if(tools[i].name == name) {
                enabledTools[i] = true;
            }
        }
    }
    
    IEnumerator StartSelectSubtool(int i) {
        yield return 0;
        selecting = i;
    }
    
    IEnumerator FinishSelectSubtool(int subtoolIndex) {
        yield return 0;
        SwitchTool(selecting, subtoolIndex);
    }
    
    void CancelSelectSubtool() {
        selecting = -1;
    }
    
    public int gridSelectionIndex = 0;
        
    bool mouseDown = false;
    
    Square specialTarget = null;
    
    public bool HasAnyTractorUpgrade() {
        foreach(Tool tool in tools) {
            if(tool.tractorMode) {
                return true;
            }
        }
        return false;
    }
    
    void CrateSeek(string type) {
        instance.MoveAppropriatelyToSquare(Grid.GetSquare(Grid.FindClosestAccessible(type, Grid.WorldToGridPosition(Player.transform.position))));
    }
    
    public bool hasZombieGone = false;
    
    public bool switchedFromWalk = false;

    public IEnumerator SwitchToolNextFrame(int tool, int subtool) {
        yield return 1;
        SwitchTool(tool, subtool);
    }

    public string maxReputationString;
    public string moreLandString;
    public string dayString;

    /// <summary>
    /// Writes a tools element with one tool element per entry, holding its index, ShortName and
    /// tractorMode; LoadFromXml restores only tractorMode.
    /// </summary>
    public void SaveToXml(System.Xml.XmlWriter writer) {
        if(writer == null) {
            Debug.LogError("Null writer");
            return;
        }

        writer.WriteStartElement("tools");

        for(int i = 0; i < tools.Length; i++) {
            writer.WriteStartElement("tool");
            writer.WriteStartAttribute("index"); writer.WriteValue(i); writer.WriteEndAttribute();
            writer.WriteStartAttribute("name"); writer.WriteValue(tools[i].ShortName); writer.WriteEndAttribute();
            writer.WriteStartAttribute("tractorMode"); writer.WriteValue(tools[i].tractorMode); writer.WriteEndAttribute();
            writer.WriteEndElement();
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Expects the reader to be on the tools start element and reads until the matching end
    /// element; ReadEndElement then leaves the reader after the closing tag.
    /// </summary>
    public void LoadFromXml(XmlReader reader) {
        if(reader == null) {
            Debug.LogError("Null reader");
            return;
        }
        if(reader.LocalName != "tools") { Debug.LogError("bad Xml state near tools"); return; }

        while(reader.Read()) {
            if(reader.LocalName == "tool") {
                int index = Int32.Parse(reader.GetAttribute("index"));
                string name = reader.GetAttribute("name");
                bool tractorMode = Boolean.Parse(reader.GetAttribute("tractorMode"));
                // The name check keeps a saved tractorMode from landing on a different tool if the
                // order of the tools array has changed; mismatches are logged and skipped.
                if (tools[index].ShortName != name) {
                    Debug.LogError("Bad Loaded tool name, index " + index + " is not " + name);
                    continue;
                } else {
                    tools[index].tractorMode = tractorMode;
                }
            } else if(reader.LocalName == "tools" && reader.NodeType == XmlNodeType.EndElement) {
                break;
            } else { Debug.LogError("Unexpected Xml state near tools"); }            
        }
        reader.ReadEndElement();
    }
}
