// Stand-in for Unity's PlayerPrefs: kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public sealed class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath ?? ".", "prefs.txt"); }
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null || loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) {
								values[line.Substring(0, tab)] = line.Substring(tab + 1);
							}
						}
					}
				}
				return values;
			}
		}

		internal static void Reset() {
			values = null;
		}

		static void Set(string key, string value) {
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) {
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void SetInt(string key, int value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value) {
			Set(key, value);
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue) {
			int v;
			return HasKey(key) && int.TryParse(values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static float GetFloat(string key) {
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue) {
			float v;
			return HasKey(key) && float.TryParse(values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static string GetString(string key) {
			return HasKey(key) ? values[key] : "";
		}

		public static void DeleteKey(string key) {
			if (Values.Remove(key)) {
				Set(key, "");
				values.Remove(key);
			}
		}

		/// <summary>
		/// Every Set already writes the whole file, so Save does nothing here; Unity keeps changes
		/// in memory until Save or a normal quit.
		/// </summary>
		public static void Save() {
		}
	}
}
