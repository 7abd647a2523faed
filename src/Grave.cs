using UnityEngine;
using System.Xml;

public class Grave {
	public bool finished;
	public Square[] graveSquares;
	public SquareItem headStone;

	public static Rect GetSurroundingSelection(Grave grave) {
		return new Rect();
	}

	public void AssignFromLoad(Job job) {
	}

	public void CoverGrave() {
	}

	public static void SaveAllToXml(XmlWriter writer) {
	}

	public static void LoadAllFromXml(XmlReader reader) {
	}
}
