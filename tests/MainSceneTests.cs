/*
 * Plays the main scene through the host. Each test opens a new graveyard, then drives mouse and
 * keys and advances frames or game time. It then checks the player's position, tools, selection
 * colours, cursors, clock-driven objects, day-end saving, tips and the interface state stack. Grid
 * squares map to world points (x, 0, y) and to screen points by a fixed formula, so a test can
 * click or hover any square.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainSceneTests {
	const string FirstTip = "Welcome to your graveyard! Click the ground to walk to the marked spot.";

	static void Open(bool tutorials = false) {
		TestData.OpenNewGraveyard(tutorials);
	}

	// Square (x, y) is at (208 + 32x, 688 - 32y) on screen.
	static void ClickSquare(int x, int y, int button = 0) {
		// For example, square (9, 4) is clicked at (208 + 288, 688 - 128) = (496, 560).
		HostInput.ClickAt(208 + 32 * x, 688 - 32 * y, button);
	}

	static void MouseOnSquare(int x, int y) {
		HostInput.MoveMouse(208 + 32 * x, 688 - 32 * y);
	}

	static bool PlayerAt(int x, int y) {
		// Arrival counts as being within 0.05 world units of the square's centre.
		return Vector3.Distance(Player.transform.position, new Vector3(x, 0, y)) < 0.05f;
	}

	static Square At(int x, int y) {
		return Grid.GetSquare(new IntVector2(x, y));
	}

	[Fact]
	public void OkOnAnExistingGraveyardAtTheTitleOpensTheMainScene() {
		string folder = TestData.NewFolder();
		Scenes.Start(folder);
		Profile.Create("Ann");
		Profile.CreateGraveyard("Yard");
		Scenes.Start(folder);
		Host.Wait(4f);
		HostInput.ClickAt(500, 400);
		Host.Frames(3);
		HostInput.Click("Ok");
		Host.Frames(3);
		Assert.Contains("Select Graveyard", HostInput.Transcript);
		HostInput.Click("Ok");
		Host.Frames(3);
		Assert.Equal("Main Scene", Application.loadedLevelName);
		Assert.Contains(FirstTip, HostInput.Transcript);
		Assert.Contains("Day 1 06:00", HostInput.Transcript);
		// Square (0, 19) of the new graveyard is the grid's blocking type.
		Assert.Same(Grid.blockingType, At(0, 19).type);
	}

	[Fact]
	public void ClicksWalkAroundBlockedSquaresAndNeverOntoOne() {
		Open();
		ClickSquare(9, 4);
		// Every frame of the walk checks the square under the player, so the route never crosses a
		// blocked square even between steps.
		for (int i = 0; i < 400; i++) {
			Host.Frame();
			Assert.True(Grid.WorldToGridSquare(Player.transform.position).Passable);
		}
		Assert.True(PlayerAt(9, 4));
		// No path reaches (9, 8), as GetPath shows below, so this click leaves the player where it
		// was.
		ClickSquare(9, 8);
		Host.Frames(30);
		Assert.True(PlayerAt(9, 4));
		// A right click on (9, 6) walks there as well.
		ClickSquare(9, 6, 1);
		Host.Frames(60);
		Assert.True(PlayerAt(9, 6));
	}

	[Fact]
	public void KeysAndTheToolbarSwitchToolsButOnlyHandOrWalkWhileHolding() {
		Open();
		Tools tools = Tools.instance;
		HostInput.Key("2");
		Host.Frame();
		Assert.Equal("Path", tools.CurrentTool.fullName);
		HostInput.Key("1");
		Host.Frame();
		Assert.Equal("Walk", tools.CurrentTool.fullName);
		// Paving, a prize not yet won, is not on the toolbar and its key picks nothing.
		HostInput.Key("3");
		Host.Frame();
		Assert.Equal("Walk", tools.CurrentTool.fullName);
		// Clicking the toolbar at (80, 740) opens a pick list. The list hides the cursor and shows
		// a Cobble button at 75,694 that is 30 by 30.
		HostInput.ClickAt(80, 740);
		Host.Frames(3);
		Assert.True(InterfaceStates.CursorOccluded);
		Assert.Contains("[Cobble] @75,694,30,30", HostInput.Transcript);
		HostInput.Click("Cobble");
		Host.Frames(3);
		Assert.Equal("Path", tools.CurrentTool.fullName);
		// Cobble is subtool 1 of Path, and picking it closes the list.
		Assert.Equal(1, tools.CurrentTool.SubtoolIndex);
		Assert.DoesNotContain("[Cobble] @75,694,30,30", HostInput.Transcript);
		HostInput.Key("1");
		Host.Frame();
		// While the player holds something, key 2 leaves Walk as the current tool.
		Player.holding = "coffin";
		HostInput.Key("2");
		Host.Frame();
		Assert.Equal("Walk", tools.CurrentTool.fullName);
	}

	[Fact]
	public void TheSquareUnderTheMouseTakesTheToolsColourAndCursor() {
		Open();
		Tool walk = Tools.instance.tools[0], path = Tools.instance.tools[1];
		MouseOnSquare(9, 12);
		// The mouse rests for over a second before the selection is checked.
		Host.Wait(1.1f);
		Assert.Equal(new Rect(9, 12, 1, 1), GridSelection.shownRects[GridSelection.Layer.Tool]);
		Assert.Equal(Color.white, GridSelection.shownColors[GridSelection.Layer.Tool]);
		Assert.Same(walk.cursor, CursorManager.current);
		HostInput.Key("2");
		Host.Frames(2);
		Assert.Equal(path.selectionColor, GridSelection.shownColors[GridSelection.Layer.Tool]);
		MouseOnSquare(9, 8);
		Host.Frame();
		// An unreachable square turns red and shows no cursor under the path tool.
		Assert.Equal(Color.red, GridSelection.shownColors[GridSelection.Layer.Tool]);
		Assert.Null(CursorManager.current);
		MouseOnSquare(15, 12);
		Host.Frame();
		// The special square at (15, 12) turns yellow with the special cursor.
		Assert.Equal(Color.yellow, GridSelection.shownColors[GridSelection.Layer.Tool]);
		Assert.True(CursorManager.special);
	}

	[Fact]
	public void WalkOnWalkTogglesTheTractorOnlyWithAnUpgrade() {
		Open();
		HostInput.Key("1");
		Host.Frame();
		Assert.True(Player.IsPerson());
		// Setting tractorMode stands in for owning the upgrade, and pressing 1 again while Walk is
		// current then switches between person and tractor.
		Tools.instance.tools[0].tractorMode = true;
		HostInput.Key("1");
		Host.Frame();
		Assert.True(Player.IsTractor());
		Assert.NotNull(GameObject.Find("Tractor"));
		Assert.Null(GameObject.Find("Person"));
		HostInput.Key("1");
		Host.Frame();
		Assert.True(Player.IsPerson());
	}

	[Fact]
	public void ASpecialSquareIsWalkedToAndItsDialogStopsTimeUntilClosed() {
		Open();
		ClickSquare(15, 12);
		Host.Wait(4f);
		// The player stops beside the special square, one column short of it, instead of on it.
		Assert.True(PlayerAt(14, 12));
		Assert.Contains("Welcome, keeper. Mind the graves and the visitors.", HostInput.Transcript);
		float time = TimeManager.TimeOfDay;
		Host.Wait(1f);
		// TimeOfDay stays frozen while the dialog is open.
		Assert.Equal(time, TimeManager.TimeOfDay);
		HostInput.Click("Close");
		Host.Wait(1f);
		Assert.True(TimeManager.TimeOfDay > time);
		Assert.DoesNotContain("[Close]", HostInput.Transcript);
	}

	[Fact]
	public void SunMoonLampsAndClockHandsFollowTheClock() {
		Open();
		float start = TimeManager.TimeOfDay;
		Host.Wait(1f);
		// One real second moves TimeOfDay by 60, within one decimal digit; TimeOfDay counts
		// seconds, since 19:30 is set as 19.5 * 3600 below.
		Assert.Equal(start + 60, TimeManager.TimeOfDay, 1);
		SunMoon sky = SunMoon.instance;
		ClockHands clock = (ClockHands)GameObject.Find("Clock").GetComponent(typeof(ClockHands));
		Lamp lamp = (Lamp)GameObject.Find("Lamp").GetComponent(typeof(Lamp));
		Assert.True(sky.sun.enabled && !sky.moon.enabled && !lamp.light.enabled && !lamp.lensFlare.enabled);
		Assert.Equal("Clock sun", clock.clockface.sharedMaterial.name);
		TimeManager.instance.timeOfDay = 19.5f * 3600;
		Host.Frame();
		Assert.True(!sky.sun.enabled && sky.moon.enabled && lamp.light.enabled && lamp.lensFlare.enabled);
		Assert.Equal("Clock moon", clock.clockface.sharedMaterial.name);
		// Twice round a day: 19:30 is 585 degrees.
		Assert.Equal(225f, clock.hourHand.eulerAngles.y, 1);
	}

	[Fact]
	public void TheDaysEndStartsAndSavesTheNextDay() {
		Open();
		// The day is 30 game seconds from its end, so one real second of 60 game seconds crosses
		// it.
		TimeManager.instance.timeOfDay = TimeManager.instance.dayEnd - 30;
		Host.Wait(1f);
		Assert.Equal(2, TimeManager.instance.day);
		Assert.Contains(HostInput.Transcript, line => line.StartsWith("Day 2 06:0"));
		// 21600 is 6 * 3600, the 06:00 start of the new day.
		Assert.Contains("<time day=\"2\" timeOfDay=\"21600\"", File.ReadAllText(Profile.saveDirectoryPrefix + "Yard.xml"));
		Assert.True(File.Exists(Profile.saveDirectoryPrefix + "Save Screenshots/Yard.png"));
		Assert.NotNull(GameObject.Find("Save Text"));
	}

	[Fact]
	public void TipsShowOnceEachAndHoldTheGameUntilDismissed() {
		Open(true);
		Assert.Contains(FirstTip, HostInput.Transcript);
		float time = TimeManager.TimeOfDay;
		ClickSquare(9, 12);
		Host.Wait(1f);
		// The click leaves time frozen, and the player is at (9, 16), not at the clicked square
		// (9, 12).
		Assert.Equal(time, TimeManager.TimeOfDay);
		Assert.True(PlayerAt(9, 16));
		// A tip asked for now waits for the first one's Ok.
		Assert.False(Tutorials.ShowTip("van"));
		HostInput.Click("Ok");
		Host.Frames(2);
		Assert.DoesNotContain(FirstTip, HostInput.Transcript);
		Assert.True(TimeManager.Paused);
		Assert.False(InterfaceStates.AllowedAction(InterfaceAction.TOOLS));
		Assert.Contains("A delivery van has arrived.", HostInput.Transcript);
		HostInput.Click("Ok");
		Host.Frames(2);
		Assert.False(TimeManager.Paused);
		// A tip already shown returns false when asked for again.
		Assert.False(Tutorials.ShowTip("van"));
		// Walk marks the walk target on screen while the first stage lasts.
		HostInput.Key("1");
		Host.Frames(2);
		Vector2 mark = Assert.Single(ScreenspaceIndicatorManager.indicators);
		// (496, 304) is the screen point of square (9, 12): 208 + 32 * 9 and 688 - 32 * 12.
		Assert.True(Vector2.Distance(new Vector2(496, 304), mark) < 0.5f);
		Assert.Contains("[image: Indicator]", HostInput.Transcript);
		// An unknown tip name returns false and leaves the state at PLAYING.
		Assert.False(Tutorials.ShowTip("no such tip"));
		Assert.Equal(InterfaceState.PLAYING, InterfaceStates.Current);
	}

	[Fact]
	public void GetPathGoesAroundBlockedSquaresAndIsEmptyWithoutAWay() {
		Open();
		var path = Grid.GetPath(At(9, 12), At(9, 4));
		// The detour around the blocked squares takes 16 squares, and the last one is the target.
		Assert.Equal(16, path.Count);
		Assert.All(path, square => Assert.True(square.Passable));
		Assert.Same(At(9, 4), path.Last.Value);
		Assert.Empty(Grid.GetPath(At(9, 12), At(9, 8)));
		Grid.ReplaceSquare(new IntVector2(1, 0), Grid.blockingType);
		Grid.ReplaceSquare(new IntVector2(0, 1), Grid.blockingType);
		// Blocking (1, 0) and (0, 1) closes off corner (0, 0), so the result is empty rather than
		// a partial path.
		Assert.Empty(Grid.GetPath(At(9, 12), At(0, 0)));
	}

	[Theory]
	[InlineData(0.49f, 0.49f, 0, 0)]
	[InlineData(0.5f, -0.5f, 1, 0)]
	[InlineData(2.6f, 1.4f, 3, 1)]
	[InlineData(-0.6f, 19.5f, -1, 20)]
	public void WorldToGridPositionRoundsToTheNearestSquareHalvesUp(float x, float z, int gridX, int gridY) {
		// Height is ignored. Every row agrees with floor(v + 0.5): -0.5 gives 0, -0.6 gives -1,
		// and 19.5 gives 20.
		IntVector2 p = Grid.WorldToGridPosition(new Vector3(x, 3, z));
		Assert.Equal(gridX, p.x);
		Assert.Equal(gridY, p.y);
	}

	[Theory]
	[InlineData(InterfaceState.PLAYING, "MENUOPEN MOVEMENT SHOWGAMEGUI TOOLS")]
	[InlineData(InterfaceState.MENU, "MENUCLOSE")]
	[InlineData(InterfaceState.ANIMATING, "SHOWGAMEGUI")]
	[InlineData(InterfaceState.TUTORIAL, "SHOWGAMEGUI")]
	public void EachInterfaceStateAllowsOnlyItsActions(InterfaceState state, string allowed) {
		InterfaceStates.Reset();
		InterfaceStates.SetAndPush(state);
		foreach (InterfaceAction action in Enum.GetValues(typeof(InterfaceAction))) {
			Assert.Equal(allowed.Split(' ').Contains(action.ToString()), InterfaceStates.AllowedAction(action));
		}
		InterfaceStates.Pop();
		// The second Pop goes past what was pushed, yet the state still ends on PLAYING.
		InterfaceStates.Pop();
		Assert.Equal(InterfaceState.PLAYING, InterfaceStates.Current);
	}

	/// <summary>
	/// Records the order of the two cleanup calls, so the test can tell a load from a normal day
	/// end.
	/// </summary>
	class Cleanup : ICleanup {
		public string calls = "";
		void ICleanup.Cleanup() { calls += "day "; }
		void ICleanup.CleanupForLoad() { calls += "load "; }
	}

	[Fact]
	public void DayEndLoadsMapToLoadInsteadOfStartingANewDay() {
		Open();
		Cleanup cleanup = new Cleanup();
		TimeManager.RegisterCleanup(cleanup);
		Grid.ReplaceSquare(new IntVector2(2, 2), Grid.GetSquareItemTypeFromName("Tree"));
		SaveLoad.SaveMap("map.xml");
		Grid.ReplaceSquare(new IntVector2(2, 2), Grid.noItemType);
		TimeManager.mapToLoad = "map.xml";
		// With mapToLoad set, DayEnd loads the map instead: the tree comes back, the day stays 1,
		// mapToLoad is cleared and only CleanupForLoad runs.
		TimeManager.DayEnd();
		Assert.Equal("Tree", At(2, 2).type.fullName);
		Assert.Equal(1, TimeManager.instance.day);
		Assert.Null(TimeManager.mapToLoad);
		// With mapToLoad cleared, the next DayEnd advances the day and calls Cleanup.
		TimeManager.DayEnd();
		Assert.Equal(2, TimeManager.instance.day);
		Assert.Equal("load day ", cleanup.calls);
	}
}
