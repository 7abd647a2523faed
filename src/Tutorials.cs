using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

// The tutorial's stages, which the game advances through Action, and the one-time tips.
// A tip pauses time and holds the interface in TUTORIAL until its Ok is clicked.
[AddComponentMenu("Interface/Tutorials")]
public class Tutorials : MonoBehaviour {
	[Serializable]
	public class Tip {
		public string name;
		public string text;
	}

	public static Tutorials instance;
	public static bool hasDeclinedRich;

	public bool showTutorials = true;
	public int stage;
	public int moveAroundIndex = 0;
	public int speakToNPCIndex = 1;
	public int declineJobIndex = 2;
	public int acceptJobIndex = 3;
	public int talkToFuneralNPCIndex = 4;
	public Tip[] tips = new Tip[0];
	public Rect tipRect = new Rect(312, 250, 400, 200);
	// How close the player must come to the object named WalkTarget to finish the move-around stage.
	public float walkTargetDistance = 1;

	public bool showingTip;
	string tipText;
	List<string> shownTips = new List<string>();
	// Tips asked for while another was showing, in order; each shows once the one before it is dismissed.
	List<string> waitingTips = new List<string>();

	void Awake() {
		instance = this;
	}

	// After the frame's Updates, so a caller that asks for its tip every frame (Alerts) shows it itself.
	void LateUpdate() {
		if (!showingTip && waitingTips.Count > 0) {
			ShowTip(waitingTips[0]);
		}
	}

	void Update() {
		if (!ShowTutorials()) {
			return;
		}
		// Each stage opens with its tip, when one is named "stage" and the stage's number.
		ShowTip("stage" + stage);
		if (stage == moveAroundIndex && Player.transform) {
			GameObject target = GameObject.Find("WalkTarget");
			if (target && Vector3.Distance(Player.transform.position, target.transform.position) < walkTargetDistance) {
				ScreenspaceIndicatorManager.ClearAllIndicators();
				Action(moveAroundIndex);
			}
		}
	}

	void OnGUI() {
		if (!showingTip) {
			return;
		}
		GUILayout.BeginArea(tipRect);
		GUILayout.Label(Localization.Translate(tipText));
		if (GUILayout.Button(Localization.Translate("Ok"))) {
			DeactivatePopup();
		}
		GUILayout.EndArea();
	}

	// The tutorial runs until every indexed action has been done.
	public bool ShowTutorials() {
		return showTutorials && stage <= Mathf.Max(moveAroundIndex, speakToNPCIndex, declineJobIndex, acceptJobIndex, talkToFuneralNPCIndex);
	}

	static bool Running {
		get {
			return instance && instance.ShowTutorials();
		}
	}

	public static bool isAllowedToWalk {
		get {
			return !Running || instance.stage >= instance.moveAroundIndex;
		}
	}

	public static void Action(int index) {
		if (instance && index == instance.stage) {
			instance.stage++;
		}
	}

	// Shows the tip of that name once per graveyard, unless tips are off; while another tip is showing it waits for
	// that one's Ok. True when shown now.
	public static bool ShowTip(string key) {
		if (!instance || !instance.showTutorials || instance.shownTips.Contains(key)) {
			return false;
		}
		foreach (Tip tip in instance.tips) {
			if (tip.name == key) {
				if (instance.showingTip) {
					if (!instance.waitingTips.Contains(key)) {
						instance.waitingTips.Add(key);
					}
					return false;
				}
				instance.waitingTips.Remove(key);
				instance.shownTips.Add(key);
				instance.tipText = tip.text;
				instance.showingTip = true;
				TimeManager.Pause();
				InterfaceStates.SetAndPush(InterfaceState.TUTORIAL);
				return true;
			}
		}
		return false;
	}

	public void DeactivatePopup() {
		if (showingTip) {
			showingTip = false;
			TimeManager.UnPause();
			InterfaceStates.Pop();
		}
	}

	// During the move-around stage only Walk and Hand can be picked.
	public static bool AllowedToPickTool(string name) {
		return !Running || instance.stage != instance.moveAroundIndex || name == "Walk" || name == "Hand";
	}

	// The decline-job stage forbids accepting, the accept-job stage declining.
	public static bool AllowedToAcceptJob(Job job) {
		return !Running || instance.stage != instance.declineJobIndex;
	}

	public static bool AllowedToDeclineJob() {
		return !Running || instance.stage != instance.acceptJobIndex;
	}

	// Lays a gray veil over the control just drawn, such as the job button the tutorial forbids now.
	public static void GrayOutLastRect() {
		GUI.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		GUI.Box(GUILayoutUtility.GetLastRect(), "");
		GUI.color = Color.white;
	}

	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("tutorials");
		writer.WriteStartAttribute("stage");
		writer.WriteValue(instance.stage);
		writer.WriteEndAttribute();
		foreach (string tip in instance.shownTips) {
			writer.WriteStartElement("tip");
			writer.WriteAttributeString("name", tip);
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	// Expects the reader on the tutorials element and leaves it past its end.
	public static void LoadFromXml(XmlReader reader) {
		instance.stage = XmlConvert.ToInt32(reader.GetAttribute("stage"));
		instance.shownTips.Clear();
		bool empty = reader.IsEmptyElement;
		reader.ReadStartElement("tutorials");
		if (empty) {
			return;
		}
		while (reader.LocalName == "tip") {
			instance.shownTips.Add(reader.GetAttribute("name"));
			reader.ReadStartElement("tip");
		}
		reader.ReadEndElement();
	}
}
