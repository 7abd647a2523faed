using UnityEngine;
using System.Xml;

public class EndgameManager : MonoBehaviour {
	public static EndgameManager instance;

	void Awake() {
		if (!instance) {
			instance = this;
		}
	}

	public void EndTheGame() {
	}

	public static void SaveToXml(XmlWriter writer) {
	}

	public static void LoadFromXml(XmlReader reader) {
	}
}
