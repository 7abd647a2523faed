/*
 * Build makes the main scene in a fixed order, Core then Jobs, Boss, Creatures, Scenery and Saves,
 * and each step fills the shared statics declared below. Core must come first because it creates
 * the lists and the grid, tools, setup, camera and path tool that later parts read or add to. The
 * lists collect item types, level updaters and tools as each part registers them, and Build copies
 * them into arrays only once every part has run. ItemType and AddTool are the registration
 * helpers; Child and Clip build plain objects for them.
 */
using System.Collections.Generic;
using UnityEngine;

// The "Main Scene": the graveyard. Each part of the scene is built by its own partial method; the statics below
// are what the parts share. Square (x, y) lies at world (x, 0, y); the top-down camera puts it on screen at
// (208 + 32x, 688 - 32y).
public static partial class MainScene {
	public static Grid grid;
	/// <summary>
	/// Later parts look types up here by fullName, as Jobs does for Tree and Flowers and Scenery
	/// does for Tree, so they need Core's types already added.
	/// </summary>
	public static List<SquareItemType> itemTypes;
	public static SceneSetup setup;
	public static List<LevelUpdater> levelUpdaters;
	public static Player player;
	public static Tools tools;
	public static GUISkin skin;
	public static Camera mainCamera;
	// The host's --cheats option, given to the player's cheats field.
	public static bool cheats;
	/// <summary>
	/// Set in Core and read by Boss, which copies its subtools and road entries onto Paving, and by
	/// Saves, which gives it to SaveLoad.
	/// </summary>
	static Path pathTool;
	static SunMoon sunMoon;
	/// <summary>
	/// Kept in step with toolEnabled: AddTool appends to both, so enabledTools[i] belongs to
	/// tools[i].
	/// </summary>
	static List<Tool> toolList;
	static List<bool> toolEnabled;

	/// <summary>
	/// Jobs must precede Boss, since Boss writes slot 4 of the scheduler arrays that Jobs creates
	/// and reuses jobManager.funeral's funeralgoer.
	/// </summary>
	public static void Build() {
		Core();
		Jobs();
		Boss();
		Creatures();
		Scenery();
		Saves();
		// ToArray copies, so anything added to these lists after Build never reaches the grid,
		// setup or tools.
		grid.itemTypes = itemTypes.ToArray();
		setup.levelUpdaters = levelUpdaters.ToArray();
		tools.tools = toolList.ToArray();
		tools.enabledTools = toolEnabled.ToArray();
	}

	/// <summary>
	/// A partial method with no implementing part is dropped along with its calls, so any of these
	/// parts may be left out without breaking Build.
	/// </summary>
	static partial void Jobs();
	static partial void Boss();
	static partial void Creatures();
	static partial void Scenery();

	// A square item kind, kept as a prefab asset; the grid knows it by fullName (saves name it).
	public static SquareItemType ItemType(string fullName, StockCategory category, bool passable) {
		// fullName, shortName and description all get the same string; the list must already
		// exist, so this only works after Core has created it.
		SquareItemType type = Host.Prefab(fullName).AddComponent<SquareItemType>();
		type.fullName = type.shortName = type.description = fullName;
		type.icon = Scenes.Blank(fullName + " icon");
		type.category = category;
		type.passable = passable;
		itemTypes.Add(type);
		return type;
	}

	// A tool on the player, picked by key (its place in the list) and by its toolbar button; the player owns one of
	// each tool on the toolbar from the start, and the delivery van sells more at the cost.
	public static T AddTool<T>(string name, bool enabled, int cost) where T : Tool {
		// Needs tools and both lists from Core. Call order sets the tool's index: Core adds Walk
		// (0) and Path (1), and Boss adds Paving next (2).
		T tool = Child(name, tools.transform, tools.transform.position).AddComponent<T>();
		tool.fullName = name;
		tool.startsWith = enabled;
		tool.cost = cost;
		tool.cursor = Scenes.Blank(name + " cursor");
		// A single default subtool named after the tool; Path replaces it with Dirt and Cobble.
		tool.subtools = new Subtool[] { new Subtool { name = name, icon = Scenes.Blank(name + " icon") } };
		toolList.Add(tool);
		toolEnabled.Add(enabled);
		return tool;
	}

	public static AudioClip Clip(string name) {
		return new AudioClip(name, 1f);
	}

	static GameObject Child(string name, Transform parent, Vector3 position) {
		// Callers pass world positions, and most pass the parent's own position so the child sits
		// on its parent.
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static void Core() {
		// Made fresh on every Build, so loading the scene again carries no types or tools over
		// from the last load.
		itemTypes = new List<SquareItemType>();
		levelUpdaters = new List<LevelUpdater>();
		toolList = new List<Tool>();
		toolEnabled = new List<bool>();

		mainCamera = Scenes.Add<Camera>("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.orthographic = true;
		// Half-height 12 gives 24 units, 768 pixels at 32 per square; square 9.5 then maps to
		// (512, 384), the centre of a 1024 by 768 screen.
		mainCamera.orthographicSize = 12;
		mainCamera.transform.position = new Vector3(9.5f, 20, 9.5f);
		// Rotating 90 degrees about x points the camera straight down, so world x and z become the
		// screen's axes.
		mainCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		Translations.AddLocalization();
		Scenes.Add<OptionsStrings>("OptionsStrings");
		Scenes.Add<StockStrings>("StockStrings");

		skin = Scenes.Skin("Header", "lineItem", "ResizableWell", "BonusLarge", "BonusSmall", "BonusMult", "centered",
			"JobBox_Special", "redX", "HorizontalRuleLeft", "HorizontalRuleCenter", "HorizontalRuleRight");
		setup = Scenes.Add<SceneSetup>("SceneSetup");
		setup.skin = skin;
		setup.normalItemsString = "Everything else";
		setup.normalMarkupString = "Markup";
		setup.everythingElse = Scenes.Blank("Everything else");
		setup.perfectLarge = Scenes.Blank("Perfect");
		setup.perfectFanfare = Clip("Perfect fanfare");
		setup.fireworkSound = Clip("Firework");

		grid = Scenes.Add<Grid>("Grid");
		// These three are made first, before any other type, so they sit at indices 0, 1 and 2 of
		// grid.itemTypes.
		grid.blocking = ItemType("Blocked", StockCategory.None, false);
		grid.normal = ItemType("Normal", StockCategory.None, true);
		grid.noItem = ItemType("Empty", StockCategory.None, true);
		ItemType("Tree", StockCategory.Structure, false).value = 50;
		ItemType("Flowers", StockCategory.Flower, true).value = 20;
		ItemType("Headstone", StockCategory.Headstone, false).value = 100;
		// The caretaker stands on a special square (see startingMap.xml): clicking it opens a dialog.
		GameObject caretaker = Host.Prefab("Caretaker");
		DialogNPC dialog = caretaker.AddComponent<DialogNPC>();
		dialog.text = "Welcome, keeper. Mind the graves and the visitors.";
		ItemType("Caretaker", StockCategory.None, false).prefab = caretaker;

		Scenes.Add<TimeManager>("TimeManager");
		Tutorials tutorials = Scenes.Add<Tutorials>("Tutorials");
		// The tips by name: each stage's, then those the game shows when something first happens.
		string[] tips = {
			"stage0", "Welcome to your graveyard! Click the ground to walk to the marked spot.",
			"stage1", "Visitors come by car. Click one to speak to them.",
			"stage2", "Decline this job: not every family suits your graveyard.",
			"stage3", "Now accept a job, and dig a grave for it.",
			"stage4", "After the funeral, speak to the mourners to hear how it went.",
			"carbuttons", "The buttons by the driveway show who is waiting. Click one to walk there.",
			"van", "A delivery van has arrived.",
			"firstghost", "A ghost haunts your graveyard!",
			"ghost", "A ghost! Ring the bell to chase it away.",
			"nograve", "The family found no grave. Dig one before the funeral.",
			"toocheap", "The grave was not worth what the family paid.",
			"cantreach", "The mourners could not reach the grave. Keep a path open.",
			"zombiefuneralgoer", "A zombie scared the mourners!",
			"tooRich", "This family wants more than you can offer yet.",
			"basicMarkupJob", "Things the family likes raise your pay; things they dislike lower it.",
			"declinedRich", "You turned down a rich family. Another will come.",
			"krankyDug", "Kranky dug something up.",
			"lithode", "Collect lithodes to buy upgrades.",
		};
		// Entries alternate name and text: 36 strings make 18 tips, and tip i reads entries 2i and
		// 2i+1, so i = 1 gives "stage1". An odd count would drop the last name.
		tutorials.tips = new Tutorials.Tip[tips.Length / 2];
		for (int i = 0; i < tutorials.tips.Length; i++) {
			tutorials.tips[i] = new Tutorials.Tip { name = tips[2 * i], text = tips[2 * i + 1] };
		}
		// Square (9, 12), which the camera puts at screen (496, 304).
		new GameObject("WalkTarget").transform.position = new Vector3(9, 0, 12);
		Scenes.Add<ScreenspaceIndicatorManager>("Screenspace Indicators").indicator = Scenes.Blank("Indicator");

		GameObject playerObject = new GameObject("Player");
		playerObject.tag = "Player";
		// Square (9, 16), a few rows below the top row where the cars park.
		playerObject.transform.position = new Vector3(9, 0, 16);
		player = playerObject.AddComponent<Player>();
		player.cheats = cheats;
		playerObject.AddComponent<MoveController>().speed = 3;
		playerObject.AddComponent<MoveControllerPathfinder>();
		playerObject.AddComponent<CharacterController>();
		// This single source also plays the lithode collection sounds.
		AudioSource audio = playerObject.AddComponent<AudioSource>();
		player.personModel = Child("Person", playerObject.transform, playerObject.transform.position);
		player.tractorModel = Child("Tractor", playerObject.transform, playerObject.transform.position);
		tools = playerObject.AddComponent<Tools>();
		player.playerTools = tools;
		tools.dayString = "Day";
		tools.clockTextStyle = new GUIStyle { name = "clock" };
		tools.lithodeAudioPlayer = audio;
		tools.lithodeIndic = Scenes.Blank("Lithodes");
		tools.lithodeGlow = Scenes.Blank("Lithode glow");
		tools.lithodeGlowRect = new Rect(-4, -4, 32, 32);
		tools.lithodeCollectSounds = new AudioClip[] { Clip("Lithode") };
		tools.cantUseToolAudioClip = Clip("Can't use");
		// Key index 0; the tractor icon it gets here belongs to the Tractor prize that Boss sets
		// up.
		AddTool<Walk>("Walk", true, 50).tractorModeIcon = Scenes.Blank("Tractor icon");
		Path path = pathTool = AddTool<Path>("Path", true, 100);
		path.subtools = new Subtool[] { new Subtool { name = "Dirt", icon = Scenes.Blank("Dirt icon") }, new Subtool { name = "Cobble", icon = Scenes.Blank("Cobble icon") } };
		path.selectionColor = new Color(0.6f, 0.4f, 0.2f);
		// Top-row squares (9, 19) and (10, 19), the ends where paths meet the road.
		path.roadEntries = new Vector2[] { new Vector2(9, 19), new Vector2(10, 19) };
		path.tractorModeIcon = Scenes.Blank("Path tractor icon");
		path.tractorCursor = Scenes.Blank("Path tractor cursor");

		sunMoon = Scenes.Add<SunMoon>("SunMoon");
		sunMoon.gameObject.AddComponent<AudioSource>();
		sunMoon.sun = Child("Sun", sunMoon.transform, Vector3.zero).AddComponent<Light>();
		sunMoon.moon = Child("Moon", sunMoon.transform, Vector3.zero).AddComponent<Light>();
		sunMoon.sunColors = new Color[] { new Color(1f, 0.8f, 0.6f), Color.white };
		sunMoon.moonColors = new Color[] { new Color(0.3f, 0.3f, 0.6f), new Color(0.2f, 0.2f, 0.4f) };
		sunMoon.fogPlanes = new Renderer[] { Child("Fog Plane", sunMoon.transform, new Vector3(9.5f, 1, 9.5f)).AddComponent<MeshRenderer>() };
		sunMoon.fogMaterial = new Material { name = "Fog" };
		sunMoon.fogColors = new Color[] { Color.white, Color.gray };
		sunMoon.ambientColors = new Color[] { Color.white, new Color(0.2f, 0.2f, 0.3f) };
		sunMoon.daySound = Clip("Day ambience");
		sunMoon.nightSound = Clip("Night ambience");
		sunMoon.maxVolume = 1;

		// The clock model, away from the graveyard: its hour hand turns with the time of day, its face shows the sun by
		// day and the moon by night.
		ClockHands clock = Scenes.Add<ClockHands>("Clock");
		clock.transform.position = new Vector3(100, 0, 100);
		clock.clockface = clock.gameObject.AddComponent<MeshRenderer>();
		clock.hourHand = Child("Hour Hand", clock.transform, clock.transform.position).transform;
		clock.sunMat = new Material { name = "Clock sun" };
		clock.moonMat = new Material { name = "Clock moon" };

		// Squares (3, 18), (16, 18) and (9, 9).
		foreach (Vector3 at in new Vector3[] { new Vector3(3, 0, 18), new Vector3(16, 0, 18), new Vector3(9, 0, 9) }) {
			Lamp lamp = Scenes.Add<Lamp>("Lamp");
			lamp.transform.position = at;
			lamp.gameObject.AddComponent<Light>();
			lamp.lensFlare = lamp.gameObject.AddComponent<LensFlare>();
			// Nineteen hours in seconds, 68400.
			lamp.lampTime = 19 * 60 * 60;
		}
	}

	// Built last, so the load in its Start comes after every other part's Start has set up (the buy menu's stock).
	static void Saves() {
		SaveLoad saveLoad = Scenes.Add<SaveLoad>("SaveLoad");
		saveLoad.version = "1.0";
		saveLoad.loadOnStart = true;
		// Each tile type gets its own decal object; SaveLoad is handed both.
		saveLoad.dirtPath = Scenes.Add<TiledDecal>("Dirt Path");
		saveLoad.dirtPath.tileType = TileType.DirtPath;
		saveLoad.cobblePath = Scenes.Add<TiledDecal>("Cobble Path");
		saveLoad.cobblePath.tileType = TileType.CobblePath;
		saveLoad.pathTool = pathTool;
		saveLoad.saveText = SaveMessage("Save Text", "Game saved");
		saveLoad.saveIndicator = SaveMessage("Save Indicator", "...");
		Camera shotCamera = Scenes.Add<Camera>("Screenshot Camera");
		// A disabled camera does not render every frame, so it draws only when the screenshotter
		// renders it.
		shotCamera.enabled = false;
		saveLoad.screenshotter = shotCamera.gameObject.AddComponent<Screenshot>();
		saveLoad.screenshotter.cam = shotCamera;
		saveLoad.screenshotter.sunMoon = sunMoon;
		saveLoad.screenshotter.overlayParent = new GameObject("GUI Overlays");
		// 256 by 256 pixels with a 24-bit depth buffer.
		saveLoad.screenshotter.rendTexSmall = new RenderTexture(256, 256, 24) { name = "Screenshot small" };
	}

	// Shown only while fading out after a save.
	static FadableGUIText SaveMessage(string name, string text) {
		GUIText t = Scenes.Text(name, text);
		t.font = new Font { name = "Save font" };
		// Added before the object is deactivated, so the component exists while the text stays
		// hidden.
		FadableGUIText fadable = t.gameObject.AddComponent<FadableGUIText>();
		t.gameObject.active = false;
		return fadable;
	}
}
