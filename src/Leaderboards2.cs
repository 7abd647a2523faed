/*
 * Stores end-of-game records as report elements in an XML file under CrossPlatform.DataPrefix.
 * GetList reads that file, first copying a bundled copy from Application.dataPath if none exists.
 * RecordScore reads every entry, appends one and rewrites the whole file. GetListSortedBy sorts
 * the read list and trims it.
 */
using System.Xml;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One record; each field maps to an attribute of the same name on a report element.
/// </summary>
public class LeaderboardEntry {
	public string playerName;
	public string graveyardName;
	public int days;
	public int cash;
	public int difficulty;
}

public class Leaderboards2 : MonoBehaviour {
	
	/// <summary>
	/// Appended with ".xml" to both the data prefix and Application.dataPath, so the user copy and
	/// the bundled copy share one relative name.
	/// </summary>
	private static string fileForLeaderboards = "/endgameRecords"; 
		
	public static void RecordScore(string playerName, string graveyardName, int days, int cash, int diff) {
		// The list must be read before XmlWriter.Create opens the same path, since creating the
		// writer truncates the file and would lose the old entries.
		List<LeaderboardEntry> leaderboards = GetList();
		// Writing
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.CloseOutput = true;
		settings.Indent = true;
		settings.IndentChars = "\t";
		XmlWriter writer = XmlWriter.Create(CrossPlatform.DataPrefix + fileForLeaderboards + ".xml", settings);
		writer.WriteStartDocument();
		AddNewEntry(leaderboards, playerName, graveyardName, days, cash, diff);
		
		// The root name is not checked by GetList, so this layout reads back as long as the
		// records stay report elements.
		writer.WriteStartElement("leaderboards");
		foreach (LeaderboardEntry entry in leaderboards) {
			writer.WriteStartElement("report");
			writer.WriteStartAttribute("playerName");
			writer.WriteValue(entry.playerName);
			writer.WriteEndAttribute();
			writer.WriteStartAttribute("graveyardName");
			writer.WriteValue(entry.graveyardName);
			writer.WriteEndAttribute();
			writer.WriteStartAttribute("days");
			writer.WriteValue(entry.days);
			writer.WriteEndAttribute();
			writer.WriteStartAttribute("cash");
			writer.WriteValue(entry.cash);
			writer.WriteEndAttribute();
			writer.WriteStartAttribute("difficulty");
			writer.WriteValue(entry.difficulty);
			writer.WriteEndAttribute();
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
		
		writer.Flush();
		// CloseOutput is true, so Close also releases the file handle.
		writer.Close();
	}
	
	public static void AddNewEntry(List<LeaderboardEntry> list, string playerName, string graveyardName, int days, int cash, int diff) {
		LeaderboardEntry entry = new LeaderboardEntry();
		entry.playerName = playerName;
		entry.graveyardName = graveyardName;
		entry.days = days;
		entry.cash = cash;
		entry.difficulty = diff;
		list.Add(entry);
	}
	
	/// <summary>
	/// "days" sorts ascending (fewest days first) and "cash" sorts descending. Any other key keeps
	/// file order. Removing from the tail then keeps the first maxEntries, so 12 entries with a
	/// maximum of 10 drop the last 2, and 0 or less returns an empty list.
	/// </summary>
	public static List<LeaderboardEntry> GetListSortedBy(string sortedBy, int maxEntries) {
		List<LeaderboardEntry> list = GetList();
		if (sortedBy == "days") {
			// List.Sort is not stable, so entries with equal values may come back in any order.
			list.Sort( delegate(LeaderboardEntry i, LeaderboardEntry j) {
				if (i.days < j.days) {
					return -1;
				} else if (i.days > j.days) {
					return 1;
				} else {
					return 0;
				}
			});
		} else if (sortedBy == "cash") {
			list.Sort( delegate(LeaderboardEntry i, LeaderboardEntry j) {
				if (i.cash < j.cash) {
					return 1;
				} else if (i.cash > j.cash) {
					return -1;
				} else {
					return 0;
				}
			});
		}
		while (list.Count > maxEntries) {
			list.RemoveAt(list.Count - 1);
		}
		return list;
	}
	
	public static List<LeaderboardEntry> GetList() {
		// Reading
		XmlReaderSettings settingsR = new XmlReaderSettings();
		settingsR.IgnoreWhitespace = true;
		settingsR.CloseInput = true;
		DirectoryInfo path = new DirectoryInfo(CrossPlatform.DataPrefix);
		if (!path.Exists) {
			path.Create();
		}
		FileInfo fileRS = new FileInfo(CrossPlatform.DataPrefix + fileForLeaderboards + ".xml");
		// The bundled default is copied only when no user file exists; if the bundled file is also
		// missing, CopyTo throws and nothing here catches it.
		if (!fileRS.Exists) {
			FileInfo bundledFile = new FileInfo(Application.dataPath + fileForLeaderboards + ".xml");
			bundledFile.CopyTo(CrossPlatform.DataPrefix + fileForLeaderboards + ".xml", true);
		}
		XmlReader reader = XmlReader.Create(CrossPlatform.DataPrefix + fileForLeaderboards + ".xml", settingsR);
		List<LeaderboardEntry> list = new List<LeaderboardEntry>();
		
		try {
			while (reader.Read()) {
				// ReadStartElement steps past a graveyard start tag. Report nodes are read by
				// attribute at any depth.
				if (reader.LocalName == "graveyard" && reader.NodeType != XmlNodeType.EndElement) {
					reader.ReadStartElement("graveyard");
				} else if (reader.LocalName == "report") {
					string pName = reader.GetAttribute("playerName");
					string gName = reader.GetAttribute("graveyardName");
					// A missing attribute gives null, which Convert.ToInt32 turns into 0;
					// non-numeric text throws FormatException, which is not caught.
					int dys = System.Convert.ToInt32(reader.GetAttribute("days"));
					int csh = System.Convert.ToInt32(reader.GetAttribute("cash"));
					int dif = System.Convert.ToInt32(reader.GetAttribute("difficulty"));
					AddNewEntry(list, pName, gName, dys, csh, dif);
				}
			}
		} catch (XmlException ex) {
			Debug.LogError("Could not load leaderboard file: " + ex);
		}
		
		reader.Close();
		return list;
	}	
	
}
