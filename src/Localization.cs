using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

/// <summary>
/// Loads the key file and one translation file line by line into a static dictionary; line N of
/// every file must be the same entry.
/// </summary>
[AddComponentMenu("Localization/Localization")]
public class Localization : MonoBehaviour
{
	public TextAsset keys;
	public TextAsset[] translations;
	public TextAsset germanWordTranslations;
	public int language;
	private static int m_language = -1;
	public static int Language {
		get {
			return m_language;
		}
	}
	private static Dictionary<string, string> dictionary;
	private static Dictionary<string, string> missing;
	private static Dictionary<string, string[]> germanWords;
	private static bool noTranslation;
	
	//make sure the language for every translation file and the dictionary match up, or there will be a lot of errors.
	//run this from the inspector to produce a file containing the longest string of each line across all languages.
	[ContextMenu("Create Longest Dictionary")]
	void CreateLongestDictionary() {
		string output = "";
		
		StringReader[] readers = new StringReader[translations.Length + 1];
		readers[translations.Length] = new StringReader(keys.text);
		for (int i = 0; i < translations.Length; i++) {
			readers[i] = new StringReader(translations[i].text);
		}
		
		// Stops when the first translation runs out, so a shorter file elsewhere makes ReadLine
		// return null and Length throw.
		while (readers[0].Peek() != -1) {
			string longestString = "";
			int longestLength = 0;
			for (int i = 0; i < readers.Length; i++) {
				string line = readers[i].ReadLine();
				if (line.Length > longestLength) {
					longestLength = line.Length;
					longestString = line;
				}				
			}
			output += longestString + "\n";
		}
		File.WriteAllText(Application.dataPath + "/Localization/longest.txt", output);		
	}
	
	//on load, create dictionaries
	protected void Awake() {
		// Runs on every instance, so a later Localization overwrites the reported language even
		// though the dictionary is kept from the first.
		m_language = language;
		if (dictionary != null) {
			Debug.Log("dictionary already initialized");
			return;
		}
		// An index outside the translations array disables translation: Translate then returns
		// keys unchanged and Language reads -1.
		if (language < 0 || language > translations.Length - 1) {
			noTranslation = true;
			m_language = -1;
			return;
		}
		
		dictionary = new Dictionary<string, string>();
		StringReader keyReader = new StringReader(keys.text);
		StringReader transReader = new StringReader(translations[language].text);
		// Driven by the key file only; a shorter translation file makes NextToken throw on a null
		// line.
		while (keyReader.Peek() != -1) {
			string key = NextToken(keyReader);
			string trans = NextToken(transReader);
			try {
				dictionary.Add(key, trans);
			}
			catch (System.ArgumentException e) {
				Debug.LogError(key + " is already in the dictionary\n" + e.Message);
			}
		}
		missing = new Dictionary<string, string>();
		Debug.Log(dictionary.Count + " entries in dictionary");
		
		//so the name of the player, grave, can be set empty by user to make grave with no name, and the dictionary won't try look up the empty string in the localization.
		dictionary.Add("", "");
		
		//make German adjective dictionary so I can mess with the grammar more easily.
		if (Language == Languages.German) {
			germanWords = new Dictionary<string, string[]>();
			StringReader grammarReader = new StringReader(germanWordTranslations.text);
			
			while (grammarReader.Peek() != -1) {
				try {
					string key = grammarReader.ReadLine();
					string[] values = new string[4];
					for (int i = 0; i < 4; i++) {
						values[i] = grammarReader.ReadLine();
					}	
					germanWords.Add(key, values);
				} catch (System.Exception e) {
					 Debug.LogError("Error reading german special words: " + e.Message);			
				}
			}
		}
	}
	static string NextToken(StringReader reader) {
        // Turns a literal backslash-n in the files into a real line break.
        return reader.ReadLine().Replace("\\n", "\n");
	}
	
	//takes an array of keys and returns an array of strings
	public static string[] Translate(string[] keys) {
		string[] translations = new string[keys.Length];
		for (int i = 0; i < keys.Length; i++) {
			translations[i] = Translate(keys[i]);
		}
		return translations;		
	}
	
	/// <summary>
	/// Language 1 and French put the sign after the amount with a non-breaking space, others put it
	/// before; e.g. 1500 gives "1 500 $" in French and "$1,500" in others.
	/// </summary>
	public static string AddLocalDollarSign(string representation, int amount) {
		if (Localization.Language == Languages.French || Localization.Language == 1) {
			if (IsEvenThousands(amount) || IsEvenMillions(amount)) {
				return representation + "$";//no nbsp here, breaks at the k or M, which is fine.
			}
			else {
				return representation + "\u00A0$";
			}
		}
		else {
			return "$" + representation;
		}
	}
	
	public static string LocalInt(int x) {
		// The "#,###" format prints nothing for zero, so zero is returned directly.
		if (x == 0) {
			return "0";
		}
		if (Localization.Language == Languages.French) {
			// fr-FR groups thousands with a space, e.g. 1234567 gives "1 234 567".
			return x.ToString("#,###", new CultureInfo("fr-FR"));
		}
		else {
			return string.Format("{0:#,###}", x);
		}
	}
	
	public static string LocalMillions {
		get {
			if (Localization.Language == Languages.French || Localization.Language == 1) {
				return "\u00A0M";
			}
			else {
				return "M";
			}
		}
	}
	public static string LocalThousands {
		get {
			if (Localization.Language == Languages.French || Localization.Language == 1) {
				return "\u00A0k";
			}
			else {
				return "k";
			}
		}
	}
	/// <summary>
	/// Rounds, then abbreviates whole multiples: 2000000 gives "$2M", 5000 gives "$5k", 5500 stays
	/// "$5,500". Negatives and values under 1000 are never abbreviated.
	/// </summary>
	public static string Cash(float x) {
		int i = Mathf.RoundToInt(x);
		string temp = "";
		
		if (IsEvenMillions(i)) {
			temp = LocalInt(i / 1000000) + LocalMillions;
		}
		else if (IsEvenThousands(i)) {
			temp = LocalInt(i / 1000) + LocalThousands;
		}
		else {
			temp = LocalInt(i);
		}
		
		return AddLocalDollarSign(temp, i);
	}
	public static string CashNoK(float x) {
		int i = Mathf.RoundToInt(x);
		string temp = LocalInt(i);
		
		if (Localization.Language == Languages.French || Localization.Language == 1) {
			return temp + "\u00A0$";
		}
		else {
			return "$" + temp;
		}
	}
	static bool IsEvenMillions(int i) {
		return (i >= 1000000 && i % 1000000 == 0);
	}
	static bool IsEvenThousands(int i) {
		return (i >= 1000 && i % 1000 == 0);
	}
	
	/// <summary>
	/// These four return their own name as text when the word is missing, so the gap shows on
	/// screen rather than throwing.
	/// </summary>
	public static string GermanDerNom(string s) {
		try {
			return germanWords[s][0];
		}
		catch (System.Collections.Generic.KeyNotFoundException e) {
			Debug.LogError("Key not found: " + s + e.Message);
		}
		return "GermanDerNom";
	}
	public static string GermanDerAkk(string s) {
		try {
			return germanWords[s][1];
		}
		catch (System.Collections.Generic.KeyNotFoundException e) {
			Debug.LogError("Key not found: " + s + e.Message);
		}
		return "GermanDerAkk";
	}
	public static string GermanDerAkkNoName(string s) {
		try {
			return germanWords[s][2];
		}
		catch (System.Collections.Generic.KeyNotFoundException e) {
			Debug.LogError("Key not found: " + s + e.Message);
		}
		return "GermanDerAkkNoName";
	}
	public static string GermanIst(string s) {
		try {
			return germanWords[s][3];
		}
		catch (System.Collections.Generic.KeyNotFoundException e) {
			Debug.LogError("Key not found: " + s + e.Message);
		}
		return "GermanIst";
	}
	
	//translates a key to the current language
	public static string Translate(string key) {
		if (noTranslation) {
			return key;
		}
		if (key == null) {
			return null;
		}
		// Unknown keys show as "XX" and are logged once each.
		if (dictionary.ContainsKey(key)) {
			return dictionary[key];
		}
		if (!missing.ContainsKey(key)) {
			missing.Add(key, key);
			Debug.LogWarning("Couldn't find key: " + key);
		}
		return "XX";
	}
}
