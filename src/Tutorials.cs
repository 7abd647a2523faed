using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The tutorial's stages, which the game advances through Action, and the one-time tips.
/// A tip pauses time and holds the interface in TUTORIAL until its Ok is clicked.
/// </summary>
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
	public Tip[] tips;
	public Rect tipRect = new Rect(312, 250, 400, 200);
	// How close the player must come to the object named WalkTarget to finish the move-around stage.
	public float walkTargetDistance = 1;

	public bool showingTip;
	string tipText;
	List<string> shownTips = new List<string>();

	void Awake() {
		instance = this;
	}

	void Update() {
		if (ShowTutorials() && stage == moveAroundIndex && Player.transform) {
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
		GUILayout.Label(tipText);
		if (GUILayout.Button("Ok")) {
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

	/// <summary>
	/// Shows the tip once per graveyard, unless tips are off or another tip is showing; true when shown now.
	/// </summary>
	public static bool ShowTip(string key) {
		if (!instance || !instance.showTutorials || instance.showingTip || instance.shownTips.Contains(key)) {
			return false;
		}
		instance.shownTips.Add(key);
		instance.tipText = key;
		foreach (Tip tip in instance.tips ?? new Tip[0]) {
			if (tip.name == key) {
				instance.tipText = tip.text;
			}
		}
		instance.showingTip = true;
		TimeManager.Pause();
		InterfaceStates.SetAndPush(InterfaceState.TUTORIAL);
		return true;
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

	public static void GrayOutLastRect() {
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

	/// <summary>
	/// Expects the reader on the tutorials element and leaves it past its end.
	/// </summary>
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
