using System.Xml;

// Nothing but the save calls the day-end screen, so it keeps no state: its element is empty.
public static class DayEndScreen {
	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("dayend");
		writer.WriteEndElement();
	}

	// Expects the reader on the dayend element and leaves it past it.
	public static void LoadFromXml(XmlReader reader) {
		reader.ReadStartElement("dayend");
	}
}
