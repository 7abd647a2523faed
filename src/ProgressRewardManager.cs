using System.Xml;

public static class ProgressRewardManager {
	public static void RevealNextPrizes(int count) {
	}

	public static void AllowOnePrize() {
	}

	public static void SaveToXml(XmlWriter writer) {
	}

	public static void LoadFromXml(XmlReader reader) {
	}
}
