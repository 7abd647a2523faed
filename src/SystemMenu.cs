/*
 * Keeps the options as statics and draws them through DoOptions, which must be called on every GUI
 * pass. Audio changes go through SetAudio into AudioListener and AudioSettings. A new resolution
 * is applied at once. After that, Confirm is drawn in place of the options until the player says
 * yes or no, or the countdown ends. Quality and fullscreen are applied and saved as soon as they
 * change.
 */
using UnityEngine;
using System.Collections.Generic;

// The options window and the settings behind it; each change is saved in PlayerPrefs under the
// keys TitleMenu.Awake reads.
public static class SystemMenu {
	/// <summary>
	/// Filled once, from Screen.resolutions, when the class is first used; selectedRes indexes this
	/// list.
	/// </summary>
	public static List<Resolution> ValidResolutions = new List<Resolution>(Screen.resolutions);
	public static bool fullscreen;
	public static bool prevFullscreen;
	public static int selectedRes;
	public static IntVector2 windowSize = new IntVector2(400, 400);

	static float volume = 1f;
	static bool mute;
	static bool music = true;
	static int quality;
	/// <summary>
	/// Eleven labels: step i stands for volume i / 10.
	/// </summary>
	static string[] volumeSteps = {"0 %", "10 %", "20 %", "30 %", "40 %", "50 %", "60 %", "70 %", "80 %", "90 %", "100 %"};

	// A newly chosen resolution is kept only when confirmed before revertTime.
	const float revertSeconds = 15f;
	/// <summary>
	/// While confirming is true, DoOptions shows only the confirmation. prevRes is the index to go
	/// back to, and revertTime is when that happens on its own.
	/// </summary>
	static bool confirming;
	static int prevRes;
	static float revertTime;

	public static void CheckFullScreen() {
		// When the screen's fullscreen state differs from the last one seen, both fields take it,
		// so the toggle matches changes made outside the menu.
		if (Screen.fullScreen != prevFullscreen) {
			fullscreen = prevFullscreen = Screen.fullScreen;
		}
	}

	public static void ReadQuality() {
		// A saved quality wins; otherwise the current level is kept and applied again.
		quality = PlayerPrefs.HasKey("Quality") ? PlayerPrefs.GetInt("Quality") : QualitySettings.GetQualityLevel();
		QualitySettings.SetQualityLevel(quality);
	}

	public static void SetAudio(float volume, bool mute, bool music) {
		SystemMenu.volume = volume;
		SystemMenu.mute = mute;
		SystemMenu.music = music;
		// Muting sets the listener to 0 but keeps volume, so unmuting restores the old level.
		AudioListener.volume = mute ? 0f : volume;
		AudioSettings.musicEnabled = music;
	}

	// Draws the options; true when Back is pressed.
	public static bool DoOptions() {
		OptionsStrings s = OptionsStrings.I;
		GUILayout.BeginVertical("box");
		GUILayout.Label(Localization.Translate("Options"), "Header");
		// Returns false while confirming, so Back cannot be pressed during the countdown.
		if (confirming) {
			Confirm(s);
			GUILayout.EndVertical();
			return false;
		}

		GUILayout.Label(Localization.Translate(s.volumeString));
		// A volume of 0.74 gives step 7 ("70 %"). When only a toggle changes, the exact 0.74 is
		// kept rather than snapped to 0.7.
		int oldStep = Mathf.RoundToInt(volume * 10);
		int step = GUILayout.SelectionGrid(oldStep, volumeSteps, 6, "button");
		bool newMute = GUILayout.Toggle(mute, Localization.Translate(s.muteString));
		bool newMusic = GUILayout.Toggle(music, Localization.Translate(s.musicString));
		if (step != oldStep || newMute != mute || newMusic != music) {
			// Any audio change saves all three keys at once.
			SetAudio(step != oldStep ? step / 10f : volume, newMute, newMusic);
			PlayerPrefs.SetFloat("Volume", volume);
			PlayerPrefs.SetInt("Mute", mute ? 1 : 0);
			PlayerPrefs.SetInt("Music", music ? 1 : 0);
		}

		GUILayout.Label(Localization.Translate(s.graphicsString), "Header");
		bool newFullscreen = GUILayout.Toggle(fullscreen, Localization.Translate(s.fullscreenString));
		if (newFullscreen != fullscreen) {
			// prevFullscreen is set too, so CheckFullScreen does not treat this change as one made
			// outside the menu.
			fullscreen = prevFullscreen = newFullscreen;
			Screen.fullScreen = fullscreen;
			PlayerPrefs.SetInt("Fullscreen", fullscreen ? 1 : 0);
		}

		GUILayout.Label(Localization.Translate(s.resolutionString));
		string[] names = new string[ValidResolutions.Count];
		for (int i = 0; i < names.Length; i++) names[i] = ValidResolutions[i].width + "x" + ValidResolutions[i].height;
		int res = GUILayout.SelectionGrid(selectedRes, names, 2, "button");
		GUILayout.Label(Localization.Translate(s.resolutionSwitchWarningString));
		// The new resolution is applied at once, and the old index is kept for a revert.
		if (res != selectedRes) {
			prevRes = selectedRes;
			selectedRes = res;
			ApplyResolution();
			confirming = true;
			revertTime = Time.time + revertSeconds;
		}

		GUILayout.Label(Localization.Translate(s.qualityString));
		int newQuality = GUILayout.SelectionGrid(quality, Localization.Translate(s.qualityStrings), 3, "button");
		if (newQuality != quality) {
			quality = newQuality;
			QualitySettings.SetQualityLevel(quality);
			PlayerPrefs.SetInt("Quality", quality);
		}

		bool back = GUILayout.Button(Localization.Translate("Back"));
		GUILayout.EndVertical();
		return back;
	}

	// Asks to keep the tried resolution; No or the countdown running out goes back to the previous one.
	static void Confirm(OptionsStrings s) {
		// CeilToInt counts whole seconds up: 14.2 s left shows 15, and 0.3 s shows 1 with the
		// singular string. Once the time has passed, left is 0 or less.
		int left = Mathf.CeilToInt(revertTime - Time.time);
		GUILayout.Label(Localization.Translate(s.useSelectedResolutionString));
		GUILayout.Label(string.Format(Localization.Translate(left == 1 ? s.revertString : s.revertStringPlural), left));
		GUILayout.BeginHorizontal();
		bool yes = GUILayout.Button(Localization.Translate(s.yesString));
		bool no = GUILayout.Button(Localization.Translate(s.noString));
		GUILayout.EndHorizontal();
		if (yes) {
			confirming = false;
			// Only a confirmed resolution is saved; a reverted one never reaches PlayerPrefs.
			PlayerPrefs.SetInt("Resolution", selectedRes);
		}
		else if (no || left <= 0) {
			confirming = false;
			selectedRes = prevRes;
			ApplyResolution();
		}
	}

	static void ApplyResolution() {
		// selectedRes is used without a range check against the list.
		Resolution r = ValidResolutions[selectedRes];
		Screen.SetResolution(r.width, r.height, fullscreen, r.refreshRate);
	}
}
