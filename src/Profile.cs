using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

// A profile is a folder under the data folder; each graveyard is a <name>.xml save in it, and its
// screenshot is "Save Screenshots/<name>.png" beside the saves.
public static class Profile {
	public static string currentGraveyard;
	static string current, currentIn;

	// A profile stays current only while the data folder it was loaded from is in use.
	public static string CurrentProfile {
		get { return currentIn == CrossPlatform.DataPrefix ? current : null; }
	}

	public static string saveDirectoryPrefix {
		get { return Folder(CurrentProfile) + "/"; }
	}

	static string Folder(string name) {
		return CrossPlatform.DataPrefix + "/" + name;
	}

	public static string Create(string name) {
		if (Exists(name)) return string.Format(Localization.Translate("A profile with name {0} already exists."), name);
		Directory.CreateDirectory(Folder(name));
		Load(name);
		return "";
	}

	public static bool Load(string name) {
		if (!Exists(name)) return false;
		current = name;
		currentIn = CrossPlatform.DataPrefix;
		return true;
	}

	public static bool Exists(string name) {
		return Directory.Exists(Folder(name));
	}

	public static bool NoneExist() {
		return ListProfiles().Count == 0;
	}

	public static List<string> ListProfiles() {
		Directory.CreateDirectory(CrossPlatform.DataPrefix);
		List<string> list = new List<string>();
		foreach (string dir in Directory.GetDirectories(CrossPlatform.DataPrefix)) list.Add(System.IO.Path.GetFileName(dir));
		list.Sort(StringComparer.Ordinal);
		return list;
	}

	public static void DeleteProfile(string name) {
		Directory.Delete(Folder(name), true);
	}

	// A new graveyard is a copy of the starting map; false when that fails (e.g. the name exists).
	public static bool CreateGraveyard(string name) {
		try {
			File.Copy(Application.dataPath + "/startingMap.xml", saveDirectoryPrefix + name + ".xml");
			return true;
		}
		catch (Exception) {
			return false;
		}
	}

	public static void DeleteGraveyard(string name) {
		File.Delete(saveDirectoryPrefix + name + ".xml");
		if (File.Exists(ScreenshotPath(name))) File.Delete(ScreenshotPath(name));
	}

	public static bool HasGraveyard() {
		return Directory.GetFiles(saveDirectoryPrefix, "*.xml").Length > 0;
	}

	static string ScreenshotPath(string name) {
		return saveDirectoryPrefix + "Save Screenshots/" + name + ".png";
	}

	// Reads the save's gamestate children: <time day="N"/>, <jobs money="N" reputation="F"> and
	// <difficulty value="N"/>; what is missing stays 0.
	public static List<GraveyardInfo> ListGraveyards() {
		List<GraveyardInfo> list = new List<GraveyardInfo>();
		string[] files = Directory.GetFiles(saveDirectoryPrefix, "*.xml");
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string file in files) {
			GraveyardInfo info = new GraveyardInfo();
			info.name = System.IO.Path.GetFileNameWithoutExtension(file);
			ReadGamestate(file, info);
			if (File.Exists(ScreenshotPath(info.name))) {
				Texture2D shot = new Texture2D(1, 1, TextureFormat.RGB24, false);
				shot.name = info.name + ".png";
				info.screenshot = shot;
			}
			list.Add(info);
		}
		return list;
	}

	// Whether the graveyard's file holds a game state: a new graveyard's is a copy of the starting map.
	public static bool HasGamestate(string graveyard) {
		return ReadGamestate(saveDirectoryPrefix + graveyard + ".xml", new GraveyardInfo());
	}

	static bool ReadGamestate(string file, GraveyardInfo info) {
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.IgnoreWhitespace = true;
		settings.CloseInput = true;
		bool inGamestate = false;
		try {
			using (XmlReader reader = XmlReader.Create(file, settings)) {
				while (reader.Read()) {
					if (reader.NodeType != XmlNodeType.Element) continue;
					if (reader.LocalName == "gamestate") inGamestate = true;
					else if (!inGamestate || reader.Depth != 2) continue;
					else if (reader.LocalName == "time") info.day = (int)Number(reader.GetAttribute("day"));
					else if (reader.LocalName == "jobs") {
						info.money = (int)Number(reader.GetAttribute("money"));
						info.reputation = Number(reader.GetAttribute("reputation"));
					}
					else if (reader.LocalName == "difficulty") info.diff = (int)Number(reader.GetAttribute("value"));
				}
			}
		}
		catch (Exception e) {
			Debug.LogError("Could not read graveyard " + file + ": " + e.Message);
		}
		return inGamestate;
	}

	static float Number(string s) {
		return Convert.ToSingle(s, CultureInfo.InvariantCulture);
	}
}
