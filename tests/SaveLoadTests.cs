/*
 * Checks that graveyards survive saving and loading through files in a profile's save folder. Open
 * creates a profile and graveyard, optionally overwrites its file with a given save, and loads the
 * main scene with tips off and creatures held still. The tests cover day-end saves brought back
 * from the title screen, and a hand-written save whose job, grave and squares are linked again.
 * They also cover saves of another version being refused, the cheat menu's save and load, the
 * default graveyard, and a round trip that must save the same text twice.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveLoadTests {
	// A save written by hand: a grave at (4,12)-(4,13) with its headstone, and a job assigned to it.
	const string Hand = "<graveyard version=\"1.0\"><squares><square item=\"Headstone\" tileType=\"None\"><location xpos=\"4\" ypos=\"14\" />"
		+ "</square></squares><gamestate><player x=\"8\" y=\"0\" z=\"16\" lithodes=\"3\" tractor=\"false\" /><difficulty value=\"1\" />"
		+ "<endgame ended=\"false\" /><time day=\"3\" timeOfDay=\"30000\" /><graves><grave finished=\"false\"><location xpos=\"4\" ypos=\"12\" />"
		+ "<location xpos=\"4\" ypos=\"13\" /><headstone><location xpos=\"4\" ypos=\"14\" /></headstone></grave></graves>"
		+ "<jobs money=\"800\" reputation=\"0.6\" population=\"1\"><job name=\"Edna\" type=\"0\" daysleft=\"1\" scoreAtFuneral=\"0\" sawZombie=\"false\" "
		+ "valuableEnough=\"false\" reachable=\"false\" state=\"Assigned\"><grave><location xpos=\"4\" ypos=\"12\" /></grave><like name=\"Flowers\" /></job>"
		+ "</jobs><tutorials stage=\"5\"><tip name=\"van\" /></tutorials><prizes revealed=\"0\" allowed=\"false\" /><stock /><dayend /></gamestate></graveyard>";

	// The main scene on graveyard Yard of profile Bob (its file replaced by the given save), no tips or creatures.
	static string Open(string save = null) {
		string folder = TestData.NewFolder();
		Scenes.Start(folder);
		Profile.Create("Bob");
		Profile.CreateGraveyard("Yard");
		// The graveyard is made current so that loading the main scene reads its file.
		Profile.currentGraveyard = "Yard";
		if (save != null) {
			// The save is written after CreateGraveyard, so it replaces the file just created.
			File.WriteAllText(Saved("Yard.xml"), save);
		}
		Reload();
		return folder;
	}

	static void Reload() {
		Host.LoadLevel("Main Scene");
		// Runs after LoadLevel and before the first frame, so no tip shows and no creature moves
		// during the test.
		Tutorials.instance.showTutorials = false;
		TestData.StillCreatures();
		Host.Frame();
	}

	static string Saved(string file) { return Profile.saveDirectoryPrefix + file; }
	static Square Sq(int x, int y) { return Grid.GetSquare(new IntVector2(x, y)); }
	static void Tree(int x, int y) { Grid.ReplaceSquare(new IntVector2(x, y), Grid.GetSquareItemTypeFromName("Tree")); }

	static void Click(string text) {
		HostInput.Click(text);
		Host.Frames(3);
		// A null LastUnmatched means the clicked text was found on screen.
		Assert.Null(HostInput.LastUnmatched);
	}

	[Fact]
	public void ADaysEndSavesTheGraveyardAndTheTitleScreenBringsItBack() {
		Difficulty.loadScreenDifficulty = 2;
		string folder = Open();
		Player.transform.position = new Vector3(5, 0, 6);
		Player.lithodes = 4;
		Tree(2, 2);
		// Thirty game seconds before day end; Host.Wait(1) crosses it, and the day end saves the
		// graveyard.
		TimeManager.instance.timeOfDay = TimeManager.instance.dayEnd - 30;
		Host.Wait(1);
		// Current difficulty is zeroed so the Hard shown later must come from the save, set from
		// loadScreenDifficulty 2.
		Difficulty.current = 0;
		Scenes.Start(folder);
		Host.Wait(4.1f);
		HostInput.ClickAt(500, 400);
		Host.Frames(3);
		Click("Ok");
		// The eight transcript lines from "Day" onward are joined into the graveyard summary.
		Assert.Equal("Day 2 Cash $500 Reputation 50\u00A0% Difficulty Hard", string.Join(" ", HostInput.Transcript.SkipWhile(l => l != "Day").Take(8)));
		Assert.Contains("[image: Yard.png]", HostInput.Transcript);
		Click("Ok");
		Assert.Contains("Day 2 06:00", HostInput.Transcript);
		// Exact equality shows the position is written and read back without rounding.
		Assert.True(Player.transform.position == new Vector3(5, 0, 6));
		Assert.Equal((4, 2, "Tree"), (Player.lithodes, Difficulty.current, Sq(2, 2).type.fullName));
	}

	[Fact]
	public void AHandWrittenSavesJobIsBoundToItsGraveAndItsFuneralComes() {
		Open(Hand);
		// Loading links job and grave both ways, and links the grave and headstone to their
		// squares.
		Job job = JobManager.instance.jobs.Single();
		Grave grave = Grave.graves.Single();
		Assert.Same(grave, job.grave);
		Assert.Same(job, grave.job);
		Assert.Same(grave, Sq(4, 13).grave);
		Assert.Same(Sq(4, 14).item, grave.headStone);
		Assert.Contains(Host.SceneObjects, go => go.GetComponent<CarController>() && go.GetComponent<CarController>().job == job);
		// Frames run for at most 30 seconds of game time, until the job reaches FuneralStart.
		for (float end = Time.time + 30; job.state != JobState.FuneralStart && Time.time < end; ) {
			Host.Frame();
		}
		Assert.Equal(JobState.FuneralStart, job.state);
	}

	// Opened, or loaded from the cheat menu, a refused save is left as it was and the player is back on the title screen.
	[Theory]
	[InlineData("version=\"0.9\"", "0.9", false)]
	[InlineData("", "", true)]
	public void ASaveOfAnotherVersionIsRefusedAndLeftAsItWas(string attribute, string version, bool fromCheatMenu) {
		// The version attribute is either changed to 0.9 or removed, and a missing version is
		// reported as empty in the message.
		string old = Hand.Replace("version=\"1.0\"", attribute);
		// The cheat-menu case opens the valid save first, then overwrites the file and loads it
		// through DayEnd.
		Open(fromCheatMenu ? Hand : old);
		if (fromCheatMenu) {
			File.WriteAllText(Saved("Yard.xml"), old);
			TimeManager.mapToLoad = "Yard.xml";
			TimeManager.DayEnd();
			Host.Frame();
		}
		Assert.Contains("error: Could not load, save file is version " + version + ". This loads version 1.0", Host.LogLines);
		Assert.Equal("Loader", Application.loadedLevelName);
		// A refused save is not rewritten.
		Assert.Equal(old, File.ReadAllText(Saved("Yard.xml")));
	}

	[Fact]
	public void TheCheatMenuSavesAMapOrASaveAndLoadsThroughTheDayEnd() {
		Open(Hand);
		// Without cheats enabled, O opens no menu.
		HostInput.Key("O");
		Host.Frames(2);
		Assert.DoesNotContain("[Load]", HostInput.Transcript);
		Player.cheatsEnabled = true;
		HostInput.Key("O");
		// "m" goes into the file name; typing "s" later appends to it, giving "ms".
		HostInput.Type("m");
		Host.Frames(3);
		Click("Save as Map");
		// Save as Map leaves out the game state section.
		Assert.DoesNotContain("gamestate", File.ReadAllText(Saved("m")));
		Tree(2, 2);
		TimeManager.instance.day = 5;
		Click("Load");
		Assert.Equal(Grid.noItemType, Sq(2, 2).type);
		// Load reads the map "m": the tree is gone, but day 5 stays, because a map has no game
		// state.
		Assert.Equal(5, TimeManager.instance.day);
		Assert.DoesNotContain("[Load]", HostInput.Transcript);
		HostInput.Key("O");
		HostInput.Type("s");
		Host.Frames(3);
		Click("Save as Save");
		Assert.Contains("<time day=\"5\"", File.ReadAllText(Saved("ms")));
		Click("Close");
		Assert.DoesNotContain("[Close]", HostInput.Transcript);
		Assert.Equal(InterfaceState.PLAYING, InterfaceStates.Current);
	}

	[Fact]
	public void WithoutAProfileTheDefaultGraveyardStartsFromTheStartingMapAtThePickedDifficulty() {
		Scenes.Start(TestData.NewFolder());
		Difficulty.loadScreenDifficulty = 1;
		Reload();
		// With no profile, both profile and graveyard are named "default".
		Assert.Equal(("default", "default"), (Profile.CurrentProfile, Profile.currentGraveyard));
		// The starting map puts the Caretaker square at (15, 12).
		Assert.Equal("Caretaker", Sq(15, 12).type.fullName);
		// A graveyard opened from a file with no game state is saved at once.
		Assert.Contains("<difficulty value=\"1\" />", File.ReadAllText(Saved("default.xml")));
	}

	// Every section set away from a new graveyard's state, saved, loaded into a fresh scene and saved again.
	[Fact]
	public void EachSectionComesBackAsSaved() {
		Open(Hand);
		Tree(2, 2);
		Sq(3, 3).tileType = TileType.CobblePath;
		Player.transform.position = new Vector3(5, 0, 6);
		Player.lithodes = 7;
		Player.SwitchToTractor();
		Tools.instance.tools[0].tractorMode = true;
		Difficulty.current = 2;
		EndgameManager.instance.ended = true;
		TimeManager.instance.timeOfDay = 40000;
		Grave.graves[0].finished = true;
		JobManager.instance.money = 1234;
		JobManager.instance.reputation = 0.7f;
		Tutorials.instance.stage = 4;
		Stock.stock[Tools.instance.tools[1]].owned = 2;
		// The first save holds every changed section.
		SaveLoad.SaveGraveyard("Yard.xml");
		string saved = File.ReadAllText(Saved("Yard.xml"));
		// Difficulty is zeroed so the second save can only match if it is read back from the file.
		Difficulty.current = 0;
		Host.LoadLevel("Main Scene");
		Tutorials.instance.showTutorials = false;
		// A time scale of 0 keeps the clock still between load and save, so the times match.
		TimeManager.instance.timeScale = 0;
		Host.Frame();
		SaveLoad.SaveGraveyard("Yard.xml");
		Assert.Equal(saved, File.ReadAllText(Saved("Yard.xml")));
		// The cobbled square at (3, 3) is counted as one tile.
		Assert.Equal(1, SaveLoad.instance.cobblePath.tiles);
		Assert.True(Tools.instance.tools[0].tractorMode);
	}
}
