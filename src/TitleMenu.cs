/*
 * Draws the title menu as an immediate-mode GUI state machine. OnGUI picks one drawing method per
 * pass from the mode field, and the buttons inside those methods change screens through
 * SwitchToMode, which sends the player to a naming screen when no profile or graveyard exists.
 * Awake restores audio, fullscreen and resolution settings from PlayerPrefs, writing defaults for
 * missing keys, and loads the leaderboard list. Fields carry state between screens: textEntered
 * takes a typed name from the naming screen to the difficulty screen, and thingToDelete holds the
 * name behind a clicked delete button until the confirmation screen acts on it. Choosing or
 * creating a graveyard ends in StartGame, which loads a scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

[AddComponentMenu("Scripts/TitleMenu")]
public class TitleMenu : MonoBehaviour {
	public GUISkin graveyardGUI;
	public GUIStyle startButtonStyle;
	public Rect startButtonPlace;
	/// <summary>
	/// Every pass of the naming screen cuts the typed name back to this many characters.
	/// </summary>
	public int maxNameLength = 5;
	/// <summary>
	/// Current screen, read by OnGUI on every pass. SwitchToMode applies the no-profile and
	/// no-graveyard redirects; StartGame and the quit button write this field directly and skip
	/// them.
	/// </summary>
	public MenuMode mode = MenuMode.ChooseProfile;
	public Texture pleaseWaitGraphic;
	public TextAsset credits;
	public GUIStyle creditStyle;
	public Vector2 creditsSize = new Vector2(400, 500);
	public Vector2 leaderboardsSize = new Vector2(600,500);
	public Vector2 nameWindowSize = new Vector2(12, 4);
	public Vector2 difficultySize = new Vector2(250, 150);
	public Vector2 chooseGraveyardSize = new Vector2(800, 300);
	public Vector2 confirmDeleteSize = new Vector2(200, 50);
	public Vector2 chooseProfileSize = new Vector2(500, 400);
	public int quitButtonWidth = 200;

	public string chooseProfileString = "Select Profile";
	public string newString = "New";
	public string quitToDesktopString = "Quit to desktop";
	public string okString = "Ok";
	public string cancelString = "Cancel";
	/// <summary>
	/// Format strings that contain {0} receive a name through string.Format after translation, so a
	/// translated text has to keep that placeholder.
	/// </summary>
	public string reallyDeleteString = "Really delete {0}?";
	public string profileDeleteWarningString = "Warning! All graveyards associated with this profile will be deleted.";
	public string reallyDeleteProfileString = "Really delete profile {0}?";
	public string leaderboardsString = "Leaderboards";
	public string backString = "Back";
	public string selectDifficultyString = "Select Difficulty";
	public string graveyardExistsString = "A graveyard with name {0} already exists.";
	public string creditsString = "Credits";
	public string nameGraveyardString = "Enter a Graveyard name";
	public string nameProfileString = "Enter a Profile name";
	public string optionsString = "Options";
	public string chooseGraveyardString = "Select Graveyard";
	public string titleString = "Credits";
	public string sortCashString = "Sort by Money";
	public string sortDaysString = "Sort by Days";
	public string wonInString = "Won Game in {0} Days";
	public string localLeaderboardsString = "Leaderboards";
	public string dayString = "Day";
	public string cashString = "Cash";
	public string difficultyString = "Difficulty";
	public string repString = "Reputation";

	/// <summary>
	/// Holds the name being typed. A new graveyard's name stays here from EnterName until
	/// SelectDifficulty creates the graveyard.
	/// </summary>
	string textEntered = "";
	/// <summary>
	/// Index into Profile.ListProfiles(). It is reset to 0 after a profile is deleted.
	/// </summary>
	int selectedProfile = 0;
	/// <summary>
	/// Name picked by a delete button on the profile or graveyard list. ConfirmDelete shows it and
	/// deletes it.
	/// </summary>
	string thingToDelete;
	/// <summary>
	/// Index into Profile.ListGraveyards(). It is reset to 0 on Back, after a delete and on
	/// quit-cancel, so the next list starts at its first entry.
	/// </summary>
	int selectedGraveyard = 0;
	/// <summary>
	/// Index into Difficulty.GetDifficultyNames(). It is kept between visits to the difficulty
	/// screen.
	/// </summary>
	int difficulty = 0;
	/// <summary>
	/// Static, so its value outlives this component. The saved resolution is applied only by the
	/// first Awake of a run, not each time the title scene loads again.
	/// </summary>
	private static bool firstStartup = true;
	public int maxEntriesOnLeaderboard = 10;
	List<LeaderboardEntry> list;

	/// <summary>
	/// While showingError is true, OnGUI draws only the quit button and the error dialog showing
	/// errorText.
	/// </summary>
	private string errorText;
	private bool showingError;
	Vector2 scrollPosition, graveyardScrollPosition;
	/// <summary>
	/// Filled in Awake. A typed graveyard name becomes part of a file path, so characters the file
	/// system rejects are dropped during typing.
	/// </summary>
	private char[] invalidChars;

	/// <summary>
	/// Each stored setting follows one pattern: read the key if it exists, otherwise write the
	/// default, so later reads always find a value.
	/// </summary>
	void Awake() {
		invalidChars = System.IO.Path.GetInvalidFileNameChars();
		/******************** Init Audio ***************************/
		bool muteAudio = false;
		bool music = true;
		float volume = 1.0f;
		if(PlayerPrefs.HasKey("Mute"))  {
			muteAudio = PlayerPrefs.GetInt("Mute") == 1;
		} else {
			PlayerPrefs.SetInt("Mute", muteAudio ? 1 : 0);
		}
		if(PlayerPrefs.HasKey("Music"))  {
			music = PlayerPrefs.GetInt("Music") == 1;
		} else {
			PlayerPrefs.SetInt("Music", music ? 1 : 0);
		}
		if(PlayerPrefs.HasKey("Volume"))  {
			volume = PlayerPrefs.GetFloat("Volume");
		} else {
			PlayerPrefs.SetFloat("Volume", 1f);
		}
		SystemMenu.SetAudio(volume, muteAudio, music);

		bool is_fullscreen = true;
		if(PlayerPrefs.HasKey("Fullscreen")) {
			is_fullscreen = PlayerPrefs.GetInt("Fullscreen") == 1;
		} else {
			PlayerPrefs.SetInt("Fullscreen", is_fullscreen ? 1 : 0);
		}
		// Index of the current screen resolution in the valid list. Array.LastIndexOf gives -1
		// when that resolution is not in the list.
		int resolution = Array.LastIndexOf(SystemMenu.ValidResolutions.ToArray(), Screen.currentResolution);
		// When no key exists, the index just computed, possibly -1, is stored as the saved
		// resolution.
		if(firstStartup) {
			if(PlayerPrefs.HasKey("Resolution")) {
				resolution = PlayerPrefs.GetInt("Resolution");
				// Inside the editor the saved index is only read. The resolution itself is not
				// changed there, nor for a stored -1, which keeps the current screen mode.
				if(!Application.isEditor && resolution >= 0) {
					var res = SystemMenu.ValidResolutions[resolution];
					Screen.SetResolution(res.width, res.height, is_fullscreen, res.refreshRate);
				}
			} else {
				PlayerPrefs.SetInt("Resolution", resolution);
			}
		}
		// The leaderboard starts sorted by days. The two sort buttons on the leaderboard screen
		// replace this list later.
		list = Leaderboards2.GetListSortedBy("days", maxEntriesOnLeaderboard);
		// Both fields start equal to the screen's actual fullscreen state.
		SystemMenu.fullscreen = SystemMenu.prevFullscreen = Screen.fullScreen;
		// Mathf.Max turns a -1 index into 0. If the current resolution is not in the list, the
		// options screen shows the first entry as selected.
		SystemMenu.selectedRes = Mathf.Max(resolution, 0);
		SystemMenu.ReadQuality();
		// Later instances of this scene skip the resolution step above.
		firstStartup = false;
		// The starting mode goes through the same redirect, so with no profile it is the naming screen.
		SwitchToMode(mode);
	}

	protected void Update() {
		SystemMenu.CheckFullScreen();
	}

	/// <summary>
	/// Unity may call OnGUI several times per frame, once for each GUI event. Button calls return
	/// true only on the pass that handles the click.
	/// </summary>
	void OnGUI() {
		GUI.skin = graveyardGUI;
		// This is passed on as allowCancel, so Cancel is offered only when there is a profile to go
		// back to.
		bool profilesExist = true;

		if(Profile.NoneExist()) {
			profilesExist = false;
		} else {
			profilesExist = true;
		}
		// The quit button is drawn before the error check, so it stays usable while an error is
		// shown. It is hidden once loading has started.
		if(mode != MenuMode.Closed && mode != MenuMode.PleaseWait) {
			FloatingQuitButton();
		}
		// The error dialog takes the place of the current screen without changing mode. Clicking
		// Ok brings the same screen back.
		if(showingError) {
			DoErrorDialog();
			return;
		}

		switch(mode) {
			case MenuMode.Closed:
				break;
			case MenuMode.ChooseProfile:
				ChooseProfileGUI();
				break;
			case MenuMode.ChooseGraveyard:
				ChooseGraveyardGUI();
				break;
			case MenuMode.EnterProfileName:
				EnterName(true, profilesExist);
				break;
			case MenuMode.EnterGraveyardName:
				EnterName(false, profilesExist);
				break;
			case MenuMode.SelectDifficulty:
				SelectDifficulty(profilesExist);
				break;
			case MenuMode.ConfirmDeleteProfile:
				ConfirmDelete(true);
				break;
			case MenuMode.ConfirmDeleteGraveyard:
				ConfirmDelete(false);
				break;
			case MenuMode.PleaseWait:
				PleaseWaitScreen();
				break;
			case MenuMode.Leaderboards:
				Leaderboards();
				break;
			case MenuMode.Credits:
				Credits();
				break;
			case MenuMode.Options:
				Options();
				break;
			case MenuMode.QuitConfirmation:
				QuitConfirmation();
				break;
			default:
				Debug.LogError("No Menu Mode: " + mode);
				break;
		}
	}

	/// <summary>
	/// Shows a selection grid of profile names beside a column of delete buttons. Both come from
	/// Profile.ListProfiles(), so button i belongs to name i.
	/// </summary>
	private void ChooseProfileGUI() {
		IntVector2 size = (IntVector2) chooseProfileSize;
		Rect box = GUIUtilityx.CentredRect(size);
		GUILayout.BeginArea(box, graveyardGUI.box);

		GUILayout.Label(Localization.Translate(chooseProfileString), "Header");

		GUILayout.BeginVertical();
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		GUILayout.BeginHorizontal();
		// The list is read again on every pass, so it shows a created or deleted profile at once.
		string[] names = Profile.ListProfiles().ToArray();
		selectedProfile = GUILayout.SelectionGrid(selectedProfile, names, 1, "lineSelector", GUILayout.Width(300));
		GUILayout.BeginVertical();
		foreach(string name in Profile.ListProfiles()) {
			if(GUILayout.Button("", "DeleteButton")) {
				thingToDelete = name;
				SwitchToMode(MenuMode.ConfirmDeleteProfile);
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndScrollView();

		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();

		if(GUILayout.Button(Localization.Translate(newString)))
			SwitchToMode(MenuMode.EnterProfileName);

		if(GUILayout.Button(Localization.Translate(okString))) {
			// OK moves on only when Load returns true. SwitchToMode then goes to graveyard naming
			// instead of the list if the loaded profile has no graveyards.
			if(Profile.Load(Profile.ListProfiles()[selectedProfile])) {
				SwitchToMode(MenuMode.ChooseGraveyard);
			}
		}
		GUILayout.EndHorizontal();

		if(GUILayout.Button(Localization.Translate(leaderboardsString))) SwitchToMode(MenuMode.Leaderboards);

		if(GUILayout.Button(Localization.Translate(creditsString))) SwitchToMode(MenuMode.Credits);

		if(GUILayout.Button(Localization.Translate(optionsString))) SwitchToMode(MenuMode.Options);

		GUILayout.EndVertical();
		GUILayout.EndVertical();
		
		GUILayout.EndArea();
		
	}

	/// <summary>
	/// Shows the current profile's graveyards with delete buttons, a detail panel for the selected
	/// one, and Back, New and OK buttons. This mode is entered only through SwitchToMode, which
	/// redirects to naming when the profile has no graveyard.
	/// </summary>
	void ChooseGraveyardGUI() {
		IntVector2 size = (IntVector2) chooseGraveyardSize;
		Rect box = GUIUtilityx.CentredRect(size);

		// Read before the grid is drawn, so a click in the grid on this pass shows its details
		// from the next pass on.
		GraveyardInfo graveyard = Profile.ListGraveyards()[selectedGraveyard];

		GUILayout.BeginArea(box, graveyardGUI.box);
		//Header
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.Label(Localization.Translate(chooseGraveyardString), "Header");
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		//Graveyard names
		GUILayout.BeginHorizontal();
		graveyardScrollPosition = GUILayout.BeginScrollView(graveyardScrollPosition, GUILayout.Width(360));
		GUILayout.BeginHorizontal();
		string[] names = new string[Profile.ListGraveyards().Count];
		// Builds the grid labels from the graveyard names, in the same order as the delete buttons
		// below.
		for(int i = 0; i < Profile.ListGraveyards().Count; i++) names[i] = Profile.ListGraveyards()[i].name;
		selectedGraveyard = GUILayout.SelectionGrid(selectedGraveyard, names, 1, "lineSelector", GUILayout.Width(300));
		GUILayout.BeginVertical();
		foreach(GraveyardInfo g in Profile.ListGraveyards()) {
			if(GUILayout.Button("", "DeleteButton")) {
				thingToDelete = g.name;
				SwitchToMode(MenuMode.ConfirmDeleteGraveyard);
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndScrollView();

		//Data window
		GUILayout.BeginVertical("DataWell");

		//screenshot
		GUILayout.Label(graveyard.name, "Header");

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(graveyard.screenshot, GUILayout.Width(180), GUILayout.Height(180));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.Label(Localization.Translate(dayString));
		GUILayout.FlexibleSpace();
		GUILayout.Label("" + graveyard.day);
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.Label(Localization.Translate(cashString));
		GUILayout.FlexibleSpace();
		GUILayout.Label(Localization.Cash(graveyard.money));
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.Label(Localization.Translate(repString));
		GUILayout.FlexibleSpace();
		// Reputation is a fraction shown as a truncated percentage: 0.756 × 100 = 75.6 becomes 75,
		// followed by a non-breaking space and %.
		GUILayout.Label((int)(graveyard.reputation * 100) + "\u00A0%");
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.Label(Localization.Translate(difficultyString));
		GUILayout.FlexibleSpace();
		// graveyard.diff is used as an index into the difficulty names, then translated.
		GUILayout.Label(Localization.Translate(Difficulty.GetDifficultyNames()[graveyard.diff]));
		GUILayout.EndHorizontal();

		GUILayout.EndVertical();
		GUILayout.EndHorizontal();

		//Buttons
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(Localization.Translate(backString))) {
			selectedGraveyard = 0;
			SwitchToMode(MenuMode.ChooseProfile);
		}

		if(GUILayout.Button(Localization.Translate(newString))) SwitchToMode(MenuMode.EnterGraveyardName);

		GUILayout.FlexibleSpace();

		// Starts an existing graveyard: newGame is false, so StartGame loads "Main Scene".
		if(GUILayout.Button(Localization.Translate(okString))) StartGame(graveyard.name, false);
		GUILayout.EndHorizontal();
		

		GUILayout.EndArea();
	}


	/// <summary>
	/// Draws the leaderboard as five side-by-side columns: rank, medal, names, days and cash. Each
	/// column loops over the same list, so entry i sits on row i of every column.
	/// </summary>
	void Leaderboards() {
		IntVector2 size = (IntVector2)leaderboardsSize;
		Rect box = GUIUtilityx.CentredRect(size);
		GUILayout.BeginArea(box, graveyardGUI.box);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(Localization.Translate(localLeaderboardsString), "header");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GraveyardGUI.HorizontalRule();
		GUILayout.Space(30);
		GUILayout.BeginHorizontal();
		GUILayout.Space(10);

		GUILayout.BeginVertical(GUILayout.Width(30));
		// Ranks count from 1, so a list of 3 entries shows 1, 2 and 3.
		for(int i = 1; i <= list.Count; i++) {
			GUILayout.Label("" + i, "leaderboardStyle");
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.BeginVertical(GUILayout.Width(30));

		foreach(LeaderboardEntry v in list) {
			GUILayout.Label(Difficulty.MedalGraphic(v.difficulty), GUILayout.MaxHeight(30));
		}
		GUILayout.EndVertical();

		GUILayout.BeginVertical(GUILayout.Width(280));
		foreach(LeaderboardEntry v in list) {
			GUILayout.Label(v.playerName + ", " + v.graveyardName, "leaderboardStyle");
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();

		GUILayout.BeginVertical(GUILayout.Width(150));
		foreach(LeaderboardEntry v in list) {
			GUILayout.Label(string.Format(Localization.Translate(wonInString), v.days.ToString()), "leaderboardStyle");
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();

		GUILayout.BeginVertical(GUILayout.Width(150));
		foreach(LeaderboardEntry v in list) {
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// Cash here gets a literal "$" prefix, while the graveyard screen formats money
			// through Localization.Cash.
			GUILayout.Label("$" + v.cash.ToString(), "leaderboardStyle");
			GUILayout.EndHorizontal();
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();

		GUILayout.Space(10);
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		// Each sort button fetches a fresh list of at most maxEntriesOnLeaderboard entries. The
		// new order stays in the field until the next click.
		if(GUILayout.Button(Localization.Translate(sortDaysString))) list = Leaderboards2.GetListSortedBy("days", maxEntriesOnLeaderboard);
		if(GUILayout.Button(Localization.Translate(sortCashString))) list = Leaderboards2.GetListSortedBy("cash", maxEntriesOnLeaderboard);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		if(GUILayout.Button(Localization.Translate(backString))) {
			SwitchToMode(MenuMode.ChooseProfile);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Shows the credits TextAsset under a header, padded 30 pixels on each side, with a Back
	/// button.
	/// </summary>
	void Credits() {
		IntVector2 size = (IntVector2)creditsSize;
		Rect box = GUIUtilityx.CentredRect(size);
		GUILayout.BeginArea(box, graveyardGUI.box);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(Localization.Translate(titleString), "header");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();

		GraveyardGUI.HorizontalRule();

		GUILayout.Space(30);

		GUILayout.BeginHorizontal();
		GUILayout.Space(30);

		GUILayout.BeginVertical();
		GUILayout.Label(credits.text, creditStyle);
		GUILayout.EndVertical();

		GUILayout.Space(30);

		GUILayout.EndHorizontal();

		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();

		if(GUILayout.Button(Localization.Translate(backString))) {
			SwitchToMode(MenuMode.ChooseProfile);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	/// <summary>
	/// SystemMenu.DoOptions draws the options; returning true sends the player back to the profile
	/// screen.
	/// </summary>
	void Options() {
		GUILayout.BeginArea(GUIUtilityx.CentredRect(SystemMenu.windowSize), GUIStyle.none);
		if(SystemMenu.DoOptions()) {
			SwitchToMode(MenuMode.ChooseProfile);
		}
		GUILayout.EndArea();
	}
	/// <summary>
	/// profile chooses between naming a profile and naming a graveyard. allowCancel comes from
	/// OnGUI and is false when no profile exists.
	/// </summary>
	void EnterName(bool profile, bool allowCancel) {
		bool enterPressed = false;
		IntVector2 size = (IntVector2) nameWindowSize;
		Rect box = GUIUtilityx.CentredRect(size);
		GUILayout.BeginArea(box, graveyardGUI.box);
		
		if(profile)
			GUILayout.Label(Localization.Translate(nameProfileString), "Header");
		else
			GUILayout.Label(Localization.Translate(nameGraveyardString), "Header");
		// The field is named so the FocusControl call below can give it keyboard focus on every
		// pass, letting the player type without clicking.
		GUI.SetNextControlName("textEntry");
		textEntered = GUILayout.TextArea(textEntered);
		// Only the final character is examined on each pass, so a typed character is tested right
		// after it is appended.
		if(textEntered.Length > 0) {
			char lastChar = textEntered[textEntered.Length-1];
			if(textEntered.Length == 1 && (lastChar == 160 || lastChar == ' ')) textEntered = "";  //Ignore space as first character
			else if(lastChar == '\n') {
				textEntered = textEntered.Substring(0, textEntered.Length-1);
				enterPressed = true;
			} else if(IsInvalidChar(lastChar) || lastChar == '.' || lastChar == ':' || 
			!(((GUI.skin.textArea.font) ?? GUI.skin.font).HasCharacter(lastChar))) {
				textEntered = textEntered.Substring(0, textEntered.Length-1);
			}
			
		}
		// With maxNameLength 5, typing "Graves" leaves "Grave".
		if(textEntered.Length > maxNameLength) textEntered = textEntered.Substring(0, maxNameLength);
		GUI.FocusControl("textEntry");
		GUILayout.BeginHorizontal();
		
		// Cancel clears the text. It returns to the profile screen when naming a profile or when
		// the loaded profile has no graveyard; otherwise it returns to the graveyard list.
		if(allowCancel && GUILayout.Button(Localization.Translate(cancelString))) {
			textEntered = "";
			if(profile || !Profile.HasGraveyard()) {
				SwitchToMode(MenuMode.ChooseProfile);
			} else {
				SwitchToMode(MenuMode.ChooseGraveyard);
			}
		}
		
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(Localization.Translate(okString)) || enterPressed) {
			// An empty name makes OK and Enter do nothing.
			if(textEntered != "") {
				if(profile) {
					// Create returns "" on success; any other string is shown as the error.
					// textEntered is kept so the player can correct the name.
					errorText = Profile.Create(textEntered);
					if(errorText == "") {
						textEntered = "";
						SwitchToMode(MenuMode.ChooseGraveyard);
					} else {
						showingError = true;
					}
				} else {
					//Check to see if graveyard exists
					FileInfo graveyard = new FileInfo(Profile.saveDirectoryPrefix + textEntered + ".xml");
					if(graveyard.Exists) {
						errorText = string.Format(Localization.Translate(graveyardExistsString), textEntered);
						showingError = true;
					} else SwitchToMode(MenuMode.SelectDifficulty);
				}
			}
		}
		
		GUILayout.EndHorizontal();		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Creates the graveyard named on the previous screen and starts it as a new game at the chosen
	/// difficulty.
	/// </summary>
	void SelectDifficulty(bool allowCancel) {
		IntVector2 size = (IntVector2) difficultySize;
		Rect box = GUIUtilityx.CentredRect(size);
		GUILayout.BeginArea(box, graveyardGUI.box);
		
		GUILayout.Label(Localization.Translate(selectDifficultyString), "Header");
		difficulty = GUILayout.SelectionGrid(difficulty, Localization.Translate(Difficulty.GetDifficultyNames()), 1, "lineSelector");
		
		GUILayout.BeginHorizontal();
		
		// Cancel leaves textEntered as it is, so if SwitchToMode redirects to naming, the earlier
		// name is still filled in.
		if(allowCancel && GUILayout.Button(Localization.Translate(cancelString))) SwitchToMode(MenuMode.ChooseGraveyard);
		
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(Localization.Translate(okString))) {
			if(Profile.CreateGraveyard(textEntered)) {
				Debug.Log(textEntered);
				// The chosen difficulty is stored in a static field before the scene load, so the
				// loaded scene can read it.
				Difficulty.loadScreenDifficulty = difficulty;
				StartGame(textEntered, true);
				textEntered = "";
			}
			else Debug.LogError("Could not create graveyard");
		}
		
		GUILayout.EndHorizontal();		
		GUILayout.EndArea();
	}
	
	void ConfirmDelete(bool profile) {		
		IntVector2 size = (IntVector2) confirmDeleteSize;
		Rect box = GUIUtilityx.CentredRect(size);
		// Word wrap is switched on for the header style so a long name wraps inside the small
		// confirmation box.
		GUIStyle wordwrap = "Header";
		wordwrap.wordWrap = true;
		GUILayout.BeginArea(box, graveyardGUI.box);
		
		if(profile)
		{
			GUILayout.Label(string.Format(Localization.Translate(reallyDeleteProfileString), thingToDelete), wordwrap);
			GUILayout.Label(Localization.Translate(profileDeleteWarningString));
		}
		else
			GUILayout.Label(string.Format(Localization.Translate(reallyDeleteString), thingToDelete), wordwrap);
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		
		if(GUILayout.Button(Localization.Translate(cancelString))) {
			if(profile)
				SwitchToMode(MenuMode.ChooseProfile);
			else
				SwitchToMode(MenuMode.ChooseGraveyard);
		}
		
		GUILayout.FlexibleSpace();
		// After deleting, the index goes back to 0 and SwitchToMode runs. If that was the last
		// profile or graveyard, it shows the matching naming screen instead of an empty list.
		if(GUILayout.Button(Localization.Translate(okString))) {
			if(profile) {
				Profile.DeleteProfile(thingToDelete);
				selectedProfile = 0;
				SwitchToMode(MenuMode.ChooseProfile);
			} else {
				Profile.DeleteGraveyard(thingToDelete);
				selectedGraveyard = 0;
				SwitchToMode(MenuMode.ChooseGraveyard);
			}
		}
		
		GUILayout.EndHorizontal();		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// The graveyard check runs first. A redirect returns early and leaves scrollPosition
	/// unchanged.
	/// </summary>
	public void SwitchToMode(MenuMode mode) {
		//Skip to naming graveyard screen if none exist
		if(mode == MenuMode.ChooseGraveyard && !Profile.HasGraveyard()) {
			this.mode = MenuMode.EnterGraveyardName;
			return;
		}
		if(mode == MenuMode.ChooseProfile && Profile.NoneExist()) {
			this.mode = MenuMode.EnterProfileName;
			return;
		}

		// Resets only the profile list's scroll. graveyardScrollPosition keeps its value.
		scrollPosition = Vector2.zero;
		this.mode = mode;
	}

	/// <summary>
	/// The box is fixed at 574×296, centred horizontally and placed three quarters down the free
	/// vertical space. At a height of 1080, y = (1080 − 296) × 0.75 = 588.
	/// </summary>
	private void PleaseWaitScreen() {
		IntVector2 size = new IntVector2(574, 296);
		Rect box = new Rect((Screen.width - size.x)/2, (Screen.height - size.y) * 0.75f, size.x, size.y);
		
		GUILayout.BeginArea(box, GUIStyle.none);
		
		GUILayout.Label(pleaseWaitGraphic);
		
		GUILayout.EndArea();
	}

	/// <summary>
	/// Sets the graveyard for the loaded scene, then shows the wait screen, which hides the quit
	/// button. newGame true loads the opening cutscene; false loads the main scene.
	/// </summary>
	void StartGame(string graveyard, bool newGame) {
		Profile.currentGraveyard = graveyard;
		mode = MenuMode.PleaseWait;
		Application.LoadLevel(newGame ? "OpeningCutscene" : "Main Scene");
	}

	/// <summary>
	/// Clicking Ok clears only showingError. mode was never changed, so the screen that raised the
	/// error comes back.
	/// </summary>
	void DoErrorDialog() {
		IntVector2 size = new IntVector2(400, 200);
		Rect box = GUIUtilityx.CentredRect(size);

		GUILayout.BeginArea(box, GUI.skin.box);
		GUILayout.Label(errorText);
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(Localization.Translate(okString))) {
			showingError = false;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Pinned to the bottom right: 5 pixels from the right edge and 50 from the bottom, 45 pixels
	/// tall. With a 1920-pixel screen and width 200, x = 1715.
	/// </summary>
	void FloatingQuitButton() {
		Rect button = new Rect(Screen.width - quitButtonWidth-5, Screen.height-50, quitButtonWidth,45);
		if(GUI.Button(button, Localization.Translate(quitToDesktopString))) {
			// Only French asks for confirmation before quitting; every other
			// language quits at once.
			if(Localization.Language == Languages.French) {
				// Written directly, not through SwitchToMode, so no redirect applies.
				mode = MenuMode.QuitConfirmation;
			} else {
				Application.Quit();
			}
		}
	}
	/// <summary>
	/// The message and the Quit label are fixed French text, not passed through Translate, because
	/// only French reaches this screen. Cancel resets the graveyard selection and goes to the
	/// profile screen.
	/// </summary>
	void QuitConfirmation() {
		IntVector2 size = new IntVector2(400, 200);
		Rect box = GUIUtilityx.CentredRect(size);

		GUILayout.BeginArea(box, GUI.skin.box);
		GUILayout.Label("Êtes-vous sur de vouloir quitter le jeu\u00A0?");
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(Localization.Translate(cancelString))) {
			selectedGraveyard = 0;
			SwitchToMode(MenuMode.ChooseProfile);
		}
		GUILayout.FlexibleSpace();
		if(GUILayout.Button("Quitter")) {
			Application.Quit();
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	/// <summary>
	/// A linear search of the array filled in Awake, so it may only be called after Awake has run.
	/// </summary>
	private bool IsInvalidChar(char c) {
		for(int i = 0; i < invalidChars.Length; i++) {
			if(invalidChars[i] == c) return true;
		}
		return false;
	}
}
