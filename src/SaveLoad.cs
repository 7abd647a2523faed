/*
 * Writes the grid and game state to XML files under the profile save directory and reads them
 * back, rejecting files whose version attribute differs from the instance's. Saving and loading
 * visit the same subsystems in the same order, so each loader meets its data where the matching
 * writer left it. A successful load then rebuilds the paths, sets the level updaters for the job
 * level and resumes time. A menu that only works with cheats on, toggled with O, saves and loads
 * by a typed name.
 */
using UnityEngine;
using System.Xml;
using System;

///<summary>
///SaveLoad turns a level map saved in XML format into a game object at runtime.
///</summary>

[AddComponentMenu("Save and Load/SaveLoad")]
public class SaveLoad : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake. The static save and load methods read version, the paths and
	/// screenshotter through it, so one must exist in the scene.
	/// </summary>
	public static SaveLoad instance;

	///<summary>
	///Potential progressive features.
	///</summary>	
	[DontLocalize]
	public string version;

	///<summary>
	///Stored references to tiled decals, to reset them on load.
	///</summary>
	public TiledDecal dirtPath, cobblePath;
	public Path pathTool;

	///<summary>
	///Menu.
	///</summary>	
	public bool showMenu;
	[DontLocalize]
	public string debugFileName;
	public bool loadOnStart;
	
	public FadableGUIText saveText, saveIndicator;
	
	public Screenshot screenshotter;

		
	void Awake() {
		if (!instance) {
			instance = this;
		}
		else {
			Debug.LogError("Two SaveLoad objects: One on " + this.name);
		}
	}
	
	void Start() {
		// With no current profile, the default profile is loaded if it exists or created if not.
		// In both cases a graveyard named default is created and made current.
		if (Profile.CurrentProfile == null) {
			if (Profile.Exists("default")) {
				//load them
				Profile.Load("default");
				Profile.CreateGraveyard("default");
				Profile.currentGraveyard = "default";
			}
			else {
				//create them
				Profile.Create("default");
				Profile.CreateGraveyard("default");
				Profile.currentGraveyard = "default";
			}
		}
		if (loadOnStart) {
			LoadGraveyard(Profile.currentGraveyard + ".xml");
		}
	}
		
	/// <summary>
	/// Writes only the grid inside graveyard, with no gamestate, no exception handling and no
	/// message or screenshot.
	/// </summary>
	public static void SaveMap(string filename) {
		
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.CloseOutput = true;
		settings.Indent = true;
		settings.IndentChars = "\t";		
		XmlWriter writer = XmlWriter.Create(Profile.saveDirectoryPrefix+filename, settings);
		
		writer.WriteStartDocument();
		writer.WriteStartElement("graveyard");
		writer.WriteStartAttribute("version");
		writer.WriteValue(instance.version);
		writer.WriteEndAttribute();
		
		Grid.SaveToXml(writer);
		
		writer.WriteEndElement();
		
		writer.Flush();
		writer.Close();
	}
	
	public static void SaveGraveyard(string filename) {
				
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.CloseOutput = true;
		settings.Indent = true;
		settings.IndentChars = "\t";		
		// A failure here closes the file, logs and returns before the message and screenshot, so no
		// save is shown as done.
		XmlWriter writer = null;
		try {
		writer = XmlWriter.Create(Profile.saveDirectoryPrefix+filename, settings);
		
		writer.WriteStartDocument();
		writer.WriteStartElement("graveyard");
		writer.WriteStartAttribute("version");
		writer.WriteValue(instance.version);
		writer.WriteEndAttribute();
		
		Grid.SaveToXml(writer);
		// gamestate is nested inside graveyard after the grid. The order of the ten calls below
		// must match the reads in LoadGraveyard.
		writer.WriteStartElement("gamestate");
	
		Player.SaveToXml(writer);
		Difficulty.SaveToXml(writer);
		EndgameManager.SaveToXml(writer);
		TimeManager.SaveToXml(writer);
		Grave.SaveAllToXml(writer);
		JobManager.SaveToXml(writer);
		Tutorials.SaveToXml(writer);
		ProgressRewardManager.SaveToXml(writer);
		Stock.SaveToXml(writer);
		DayEndScreen.SaveToXml(writer);

		writer.WriteEndElement();
		
		writer.WriteEndElement();
		
		writer.Flush();
		writer.Close();	
		}
		catch (System.Exception e) {
			if (writer != null) writer.Close();
			Debug.LogError("Could not save graveyard: "+e.ToString());
			return;
		}
		
		instance.ShowSavingMessage();
		// screenshotter is called without a check, so it must be assigned.
		instance.screenshotter.DoScreenshot();
	}
	
	public void ShowSavingMessage() {
		if (this.saveText) {
			saveText.TurnOn();
			saveText.FadeOutOverSeconds(4f);
		}
		if (this.saveIndicator) {
			saveIndicator.TurnOn();
			saveIndicator.FadeOutOverSeconds(4f);
		}
	}
	
	
	/// <summary>
	/// Scans for the graveyard start element and checks its version. It then reads the squares and
	/// gamestate children in the order they were written. Any exception closes the reader, logs and
	/// returns before the post-load updates.
	/// </summary>
	public static void LoadGraveyard(string filename) {

		XmlReaderSettings settings = new XmlReaderSettings();
		settings.IgnoreWhitespace = true;
		settings.CloseInput = true;
		
		XmlReader reader = null;
		try {
			reader = XmlReader.Create(Profile.saveDirectoryPrefix+filename, settings);
			
			while (reader.Read()) {
				// The NodeType check skips the closing tag, so only an opening graveyard element
				// starts a load.
				if (reader.LocalName == "graveyard" && reader.NodeType != XmlNodeType.EndElement) {
					string versionLoaded = reader.GetAttribute("version");
					
					reader.ReadStartElement("graveyard");
					
					// On a mismatch the reader closes and the Loader scene loads. Returning here
					// also skips the updates after the loop.
					if (versionLoaded != instance.version) {
						Debug.LogError("Could not load, save file is version " +versionLoaded +". This loads version "+instance.version);
						reader.Close();
						Application.LoadLevel("Loader");
						return;
					}
					
					//clear the state of the FuneralScheduler singleton
					FuneralScheduler.ClearSchedule();
					
					// Each child is checked by name before it is read, so a file without
					// gamestate, such as one from SaveMap, skips that block.
					if (reader.LocalName == "squares") {
						Grid.LoadFromXml(reader);
					}
					
					if (reader.LocalName == "gamestate") {
						reader.ReadStartElement("gamestate");
						
						Player.LoadFromXml(reader);
						Difficulty.LoadFromXml(reader);
						EndgameManager.LoadFromXml(reader);
						TimeManager.LoadFromXml(reader);
						Grave.LoadAllFromXml(reader);
						JobManager.LoadFromXml(reader);
						Tutorials.LoadFromXml(reader);
						ProgressRewardManager.LoadFromXml(reader);
						Stock.LoadFromXml(reader);
						DayEndScreen.LoadFromXml(reader);
						
						reader.ReadEndElement();
					}
					reader.ReadEndElement();			
				}
			}
			reader.Close();
		}
		catch (System.Exception e) {
			if (reader != null) reader.Close();
			Debug.LogError("Could not load savefile: "+e.ToString());
			return;
		}
		
		//now update everything.
		
		instance.dirtPath.UpdateMesh();
		instance.cobblePath.UpdateMesh();
		instance.pathTool.ConnectPaths();
		
		LevelUpdater.UpdateAllInstant(JobManager.GetLevel());

		TimeManager.UnPause();
	}

	//helper function for saving a vector2.
	public static void SaveLocation(IntVector2 location, XmlWriter writer) {
		writer.WriteStartElement("location");
		writer.WriteStartAttribute("xpos");
		writer.WriteValue(location.x);
		writer.WriteEndAttribute();
		writer.WriteStartAttribute("ypos");
		writer.WriteValue(location.y);
		writer.WriteEndAttribute();
		writer.WriteEndElement();
	}
	
	/// <summary>
	/// Attributes are read before ReadStartElement moves past the element. A missing or non-numeric
	/// attribute makes int.Parse throw.
	/// </summary>
	public static IntVector2 LoadLocation(XmlReader reader) {
		int x = int.Parse(reader.GetAttribute("xpos"));
		int y = int.Parse(reader.GetAttribute("ypos"));
		reader.ReadStartElement("location");
		return new IntVector2(x, y);
	}
	
	
	///<summary>
	///menu code
	///</summary>
	
	public void Update () {
		// Opening pushes the MENU interface state and closing pops it, each only when
		// InterfaceStates allows that action.
		if (!Player.cheatsEnabled) {
			return;
		}
		if (Input.GetKeyDown (KeyCode.O)) {
			if (!showMenu) {
				if (InterfaceStates.AllowedAction(InterfaceAction.MENUOPEN)) {
					InterfaceStates.SetAndPush(InterfaceState.MENU);
					showMenu = true;
				}
			}
			else {
				if (InterfaceStates.AllowedAction(InterfaceAction.MENUCLOSE)) {
					InterfaceStates.Pop();
					showMenu = false;
				}
			}
		}
	}
		
	public void OnGUI () {
		if (!showMenu) {
			return;
		}
		GUI.skin = GraveyardGUI.skin;			
		GUI.depth = 0;
		// A 200 by 300 box centred on screen, e.g. at 1280 by 720 its top-left corner is (540,
		// 210).
		Rect menuRect = new Rect(Screen.width/2 - 100, Screen.height/2 - 150, 200, 300);
		GUILayout.BeginArea(menuRect, GUI.skin.box);
		debugFileName = GUILayout.TextField(debugFileName);
		if (GUILayout.Button("Load")) {
			// Load goes through the day-end flow: it sets mapToLoad and ends the day, then closes
			// the menu and pops its state.
			TimeManager.mapToLoad = debugFileName;
			TimeManager.DayEnd();
			showMenu = false;
			InterfaceStates.Pop();
		}
		if (GUILayout.Button("Save as Map")) {
			SaveMap(debugFileName);
		}
		if (GUILayout.Button("Save as Save")) {
			SaveGraveyard(debugFileName);
		}
		if (GUILayout.Button("Close")) {
			showMenu = false;
			InterfaceStates.Pop();
		}
		GUILayout.EndArea();		
	}
}
