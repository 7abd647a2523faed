using UnityEngine;

public static class CrossPlatform {
	// The folder for profiles, leaderboards and prefs, without a trailing slash.
	public static string DataPrefix {
		get { return Application.persistentDataPath; }
	}
}
