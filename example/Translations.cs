using System.IO;
using UnityEngine;

// The Localization object every scene has. With no translations folder the game runs untranslated; a folder
// holds keys.txt (one key a line), N.txt (language N's translation, line for line with keys.txt) and, for
// German (0), german_words.txt (each translated word on a line, then its four forms a line each, as GermanDerNom,
// GermanDerAkk, GermanDerAkkNoName and GermanIst return them).
public static class Translations {
	public static string folder;
	public static int language;

	public static Localization AddLocalization() {
		Localization localization = Scenes.Add<Localization>("Localization");
		localization.translations = new TextAsset[0];
		if (folder != null) {
			localization.language = language;
			localization.keys = Read("keys.txt");
			// Awake reads only the chosen language's file, so only that slot is filled.
			localization.translations = new TextAsset[language + 1];
			localization.translations[language] = Read(language + ".txt");
			if (language == Languages.German) {
				localization.germanWordTranslations = Read("german_words.txt");
			}
		}
		return localization;
	}

	static TextAsset Read(string file) {
		return new TextAsset(File.ReadAllText(System.IO.Path.Combine(folder, file)));
	}
}
