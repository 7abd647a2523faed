using UnityEngine;

// The Localization object every scene has; with no translation chosen the game runs untranslated.
public static class Translations {
	public static Localization AddLocalization() {
		Localization localization = Scenes.Add<Localization>("Localization");
		localization.translations = new TextAsset[0];
		return localization;
	}
}
