/*
 * Keeps three fixed difficulty levels and the index of the current one in a static. Get returns
 * that level's values. SaveToXml and LoadFromXml write and read the index as the value attribute
 * of a difficulty element. MedalGraphic builds one 1×1 texture per level name the first time it is
 * called and reuses them afterwards.
 */
using UnityEngine;
using System.Xml;

public class Difficulty {
	public float markupMultiplier;
	public float sawZombiePercentage;
	public float perfectBonus;

	// The current graveyard's difficulty index: its save's, or for a new one the title screen's pick.
	public static int current;
	/// <summary>
	/// Write-only: the title screen's choice goes straight into current.
	/// </summary>
	public static int loadScreenDifficulty {
		set { current = value; }
	}

	static string[] names = {"Easy", "Normal", "Hard"};
	// Plain values: easier means more markup allowed and a smaller penalty for seen zombies.
	static Difficulty[] levels = {new Difficulty(0.5f, 0.25f, 0.1f), new Difficulty(0.35f, 0.35f, 0.1f), new Difficulty(0.25f, 0.5f, 0.1f)};
	static Texture2D[] medals;

	Difficulty(float markup, float sawZombie, float perfect) {
		markupMultiplier = markup;
		sawZombiePercentage = sawZombie;
		perfectBonus = perfect;
	}

	public static string[] GetDifficultyNames() {
		return names;
	}

	public static Texture MedalGraphic(int difficulty) {
		if (medals == null) {
			medals = new Texture2D[names.Length];
			for (int i = 0; i < names.Length; i++) {
				medals[i] = new Texture2D(1, 1, TextureFormat.RGB24, false);
				medals[i].name = names[i] + " medal";
			}
		}
		// The index is not checked: anything outside 0 to 2 throws IndexOutOfRangeException.
		return medals[difficulty];
	}

	public static Difficulty Get() {
		return levels[current];
	}

	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("difficulty");
		writer.WriteStartAttribute("value");
		writer.WriteValue(current);
		writer.WriteEndAttribute();
		writer.WriteEndElement();
	}

	public static void LoadFromXml(XmlReader reader) {
		// The reader must already be on the difficulty element. Otherwise an error is logged,
		// current is left as it was, and the reader does not move.
		if (reader.LocalName != "difficulty") { Debug.LogError("bad Xml state near difficulty"); return; }
		current = int.Parse(reader.GetAttribute("value"));
		reader.ReadStartElement("difficulty");
	}
}
