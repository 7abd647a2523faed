using System.Xml;

public static class DayEndScreen {
	public static void SaveToXml(XmlWriter writer) {
	}

	public static void LoadFromXml(XmlReader reader) {
	}
}
