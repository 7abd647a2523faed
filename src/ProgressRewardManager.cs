using UnityEngine;
using System.Collections.Generic;
using System.Xml;

// The prizes a completed boss job reveals. Revealed prizes stay on offer, and each AllowOnePrize lets the player
// take one of them in a small window: a prize enables a tool, or gives it its tractor mode. What is revealed,
// whether one may be taken and the prizes taken are saved; a load gives the taken prizes again.
public class ProgressRewardManager : MonoBehaviour {
	[System.Serializable]
	public class Prize {
		public string name;
		public string tool;
		public bool tractorMode;
	}

	public static ProgressRewardManager instance;
	public Prize[] prizes;
	public string title = "Choose a prize";
	public string takeString = "Take";
	int revealed;
	bool allowed;
	List<int> taken = new List<int>();

	void Awake() {
		instance = this;
	}

	public static void RevealNextPrizes(int count) {
		instance.revealed = Mathf.Min(instance.revealed + count, instance.prizes.Length);
	}

	public static void AllowOnePrize() {
		instance.allowed = true;
	}

	void OnGUI() {
		if (!allowed) {
			return;
		}
		GUI.skin = GraveyardGUI.skin;
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 100, 300, 200), GUI.skin.box);
		GUILayout.Label(Localization.Translate(title), "Header");
		for (int i = 0; i < revealed; i++) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(Localization.Translate(prizes[i].name));
			if (GUILayout.Button(Localization.Translate(takeString))) {
				allowed = false;
				Take(i);
			}
			GUILayout.EndHorizontal();
		}
		GUILayout.EndArea();
	}

	void Take(int i) {
		taken.Add(i);
		Tools.instance.EnableTool(prizes[i].tool);
		foreach (Tool tool in Tools.instance.tools) {
			if (tool.name == prizes[i].tool) {
				tool.tractorMode |= prizes[i].tractorMode;
			}
		}
	}

	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("prizes");
		writer.WriteAttributeString("revealed", XmlConvert.ToString(instance.revealed));
		writer.WriteAttributeString("allowed", XmlConvert.ToString(instance.allowed));
		foreach (int i in instance.taken) {
			writer.WriteStartElement("taken");
			writer.WriteAttributeString("name", instance.prizes[i].name);
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	// Expects the reader on the prizes element and leaves it past it.
	public static void LoadFromXml(XmlReader reader) {
		instance.revealed = XmlConvert.ToInt32(reader.GetAttribute("revealed"));
		instance.allowed = XmlConvert.ToBoolean(reader.GetAttribute("allowed"));
		instance.taken.Clear();
		bool empty = reader.IsEmptyElement;
		reader.ReadStartElement("prizes");
		if (empty) {
			return;
		}
		while (reader.LocalName == "taken") {
			instance.Take(System.Array.FindIndex(instance.prizes, p => p.name == reader.GetAttribute("name")));
			reader.ReadStartElement("taken");
		}
		reader.ReadEndElement();
	}
}
