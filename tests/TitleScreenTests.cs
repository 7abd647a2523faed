/*
 * Drives the title menu through queued host input, covering profiles, graveyards, leaderboards,
 * credits, options, resolution tryouts and quitting. Each helper queues an action and then runs
 * frames until the input is taken, failing if any text found nothing to match. Level changes
 * started by the menu are only recorded, so a test can check the level name without building it.
 * Profiles are folders in the data folder, and graveyards are xml files inside them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleScreenTests {
	/// <summary>
	/// A reputation of 0.756 shows as "75 %" in the graveyard list.
	/// </summary>
	const string Save = "<graveyard version=\"1.0\"><squares /><gamestate><player /><difficulty value=\"1\" />"
		+ "<time day=\"12\" timeOfDay=\"0\" /><jobs money=\"3400\" reputation=\"0.756\" /></gamestate></graveyard>";

	// Opens the title menu in a fresh data folder holding these (empty) profiles; returns the folder.
	static string Open(params string[] profiles) {
		string folder = TestData.NewFolder();
		foreach (string p in profiles) {
			// An empty folder is all a profile needs to be listed.
			Directory.CreateDirectory(System.IO.Path.Combine(folder, p));
		}
		Reopen(folder);
		return folder;
	}

	static void Reopen(string folder) {
		Scenes.Start(folder);
		// The levels the menu starts are not built here: they are only recorded.
		Host.LevelBuilder = level => false;
		Host.Wait(4.1f);
		HostInput.ClickAt(500, 400);
		Host.Frames(3);
	}

	// Runs frames until the queued input is taken, then two more so its effect is drawn.
	static void Run() {
		Host.Frame();
		// Busy stays true while queued input is still waiting to be taken.
		while (HostInput.Busy) {
			Host.Frame();
		}
		Host.Frames(2);
		Assert.Null(HostInput.LastUnmatched);
	}

	static void Click(params string[] texts) {
		foreach (string t in texts) {
			HostInput.Click(t);
			Run();
		}
	}

	static void Type(string text) {
		HostInput.Type(text);
		Run();
	}

	static void Select(string text) {
		HostInput.Select(text);
		Run();
	}

	static bool Shows(string line) {
		return HostInput.Transcript.Contains(line);
	}

	static List<string> Lines(Func<string, bool> which) {
		return HostInput.Transcript.Where(which).ToList();
	}

	[Fact]
	public void ProfilesAreCreatedSelectedAndDeletedWithTheirGraveyards() {
		string folder = Open();
		// '/' is not allowed in file names, '.' and ':' are dropped too; the rest is cut to 5.
		Type("Bo/b.:x12");
		// "Bo/b.:x12" loses '/', '.' and ':' to become "Bobx12", which is then cut to "Bobx1".
		Assert.True(Shows("[text: Bobx1]"));
		Click("Ok");
		Assert.True(Shows("Enter a Graveyard name"));
		// Cancelling the graveyard name goes back to the profiles, where New starts a second
		// profile.
		Click("Cancel", "New");
		Type("Al");
		Click("Ok", "Cancel");
		// The selected entry is marked with asterisks, and the new profile is selected.
		Assert.True(Shows("(select) *Al* | Bobx1"));

		Click("New");
		Type("Al");
		Click("Ok");
		Host.Frames(5);
		Assert.True(Shows("A profile with name Al already exists."));
		// No Cancel button shows while the duplicate message is up.
		Assert.False(Shows("[Cancel]"));
		Click("Ok", "Cancel");

		// The save gives the profile one graveyard to list once it is selected.
		File.WriteAllText(System.IO.Path.Combine(folder, "Bobx1", "Yard.xml"), Save);
		Select("Bobx1");
		Click("Ok");
		Assert.Equal("Bobx1", Profile.CurrentProfile);
		Assert.True(Shows("(select) *Yard*"));
		// The second delete button belongs to the second profile in the list.
		Click("Back", "DeleteButton #2");
		Assert.True(Shows("Really delete profile Bobx1?"));
		Click("Ok");
		Assert.True(Shows("(select) *Al*"));
		Assert.False(Directory.Exists(System.IO.Path.Combine(folder, "Bobx1")));
	}

	[Fact]
	public void GraveyardsAreCreatedShownDeletedAndStarted() {
		string folder = Open("Bob");
		string bob = System.IO.Path.Combine(folder, "Bob");
		File.WriteAllText(System.IO.Path.Combine(bob, "Old.xml"), Save);
		Click("Ok");
		Assert.True(Shows("(select) *Old*"));
		// Cash is formatted by Localization itself, so this line follows whatever its current
		// language does.
		foreach (string line in new[] { "Old", "12", Localization.Cash(3400), "75\u00A0%", "Normal" }) {
			Assert.True(Shows(line), line);
		}

		Click("New");
		Type("Old");
		Click("Ok");
		Assert.True(Shows("A graveyard with name Old already exists."));
		Click("Ok", "Cancel");
		Assert.True(Shows("Select Graveyard"));
		Click("New");
		Type("Yard");
		Click("Ok");
		Select("Hard");
		Click("Ok");
		Assert.Equal("OpeningCutscene", Application.loadedLevelName);
		Assert.Equal("Yard", Profile.currentGraveyard);
		Assert.Equal(2, Difficulty.current);
		// A new graveyard's file starts as a copy of startingMap.xml, and its start is recorded as
		// the opening cutscene level.
		Assert.Equal(File.ReadAllText(Application.dataPath + "/startingMap.xml"), File.ReadAllText(System.IO.Path.Combine(bob, "Yard.xml")));

		Reopen(folder);
		Click("Ok", "DeleteButton #2");
		Assert.True(Shows("Really delete Yard?"));
		Click("Ok");
		Assert.False(File.Exists(System.IO.Path.Combine(bob, "Yard.xml")));
		Click("Back");
		Assert.True(Shows("Select Profile"));
		// Ok on the profile and Ok on the remaining graveyard start the main scene.
		Click("Ok", "Ok");
		Assert.Equal("Main Scene", Application.loadedLevelName);
		Assert.Equal("Old", Profile.currentGraveyard);
	}

	[Fact]
	public void LeaderboardsListMedalNameDaysAndCashSortedEitherWay() {
		Open("Bob");
		Click("Leaderboards");
		Assert.Empty(Lines(l => l.StartsWith("Won Game")));
		// The arguments are name, graveyard, days, cash and difficulty. Sorted by days (25, 40,
		// 60), the difficulties run 0, 2, 1, so the medals come out Easy, Hard, Normal.
		Leaderboards2.RecordScore("Ann", "Elm", 40, 900, 2);
		Leaderboards2.RecordScore("Bob", "Oak", 25, 300, 0);
		Leaderboards2.RecordScore("Cy", "Ash", 60, 5000, 1);
		Click("Sort by Days");
		Assert.Equal(new[] { "[image: Easy medal]", "[image: Hard medal]", "[image: Normal medal]" }, Lines(l => l.StartsWith("[image:")));
		Assert.Equal(new[] { "Bob, Oak", "Ann, Elm", "Cy, Ash" }, Lines(l => l.Contains(", ")));
		Assert.Equal(new[] { "Won Game in 25 Days", "Won Game in 40 Days", "Won Game in 60 Days" }, Lines(l => l.StartsWith("Won")));
		// The leaderboard shows cash with no digit grouping.
		Assert.Equal(new[] { "$300", "$900", "$5000" }, Lines(l => l.StartsWith("$")));
		Click("Sort by Money");
		Assert.Equal(new[] { "Cy, Ash", "Ann, Elm", "Bob, Oak" }, Lines(l => l.Contains(", ")));
		Click("Back");
		Assert.True(Shows("Select Profile"));
	}

	[Fact]
	public void CreditsShowTheCreditsTextAndBackReturns() {
		Open("Bob");
		Click("Credits");
		Assert.True(Shows(File.ReadAllText(Application.dataPath + "/credits.txt")));
		Click("Back");
		Assert.True(Shows("Select Profile"));
	}

	[Fact]
	public void OptionsAreSavedAndReadBackOnTheNextStart() {
		// The quality level outlives scenes, as in Unity: start from the first.
		QualitySettings.SetQualityLevel(0);
		string folder = Open("Bob");
		Click("Options");
		Assert.True(Shows("[x] Fullscreen"));
		Select("30 %");
		Click("Mute", "Music", "Fullscreen");
		Select("1280x720");
		// Yes keeps the tried resolution instead of letting it revert.
		Click("Yes");
		Select("Best");
		Click("Back");
		Assert.Equal(1280, Screen.width);
		Assert.False(Screen.fullScreen);

		Reopen(folder);
		Click("Options");
		// After a restart, each chosen option shows as selected again, read from the stored
		// preferences.
		Assert.Single(Lines(l => l.Contains("*30 %*")));
		Assert.True(Shows("[x] Mute") && Shows("[ ] Music"));
		Assert.Single(Lines(l => l.Contains("*Best*")));
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(AudioSettings.musicEnabled);
		// Fullscreen is stored as 0, and 1280x720 is stored as choice 2.
		Assert.Equal(0, PlayerPrefs.GetInt("Fullscreen"));
		Assert.Equal(2, PlayerPrefs.GetInt("Resolution"));
	}

	[Fact]
	public void QuitToDesktopQuitsAtOnce() {
		Open();
		Click("Quit to desktop");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void CreateRefusesAnExistingNameAndAProfileBelongsToItsDataFolder() {
		Scenes.Start(TestData.NewFolder());
		Assert.Equal("", Profile.Create("Bob"));
		Assert.Equal("A profile with name Bob already exists.", Profile.Create("Bob"));
		Assert.Equal("Bob", Profile.CurrentProfile);
		Scenes.Start(TestData.NewFolder());
		Assert.Null(Profile.CurrentProfile);
	}

	[Fact]
	public void AGraveyardWithoutGameStateListsAsANewOne() {
		Scenes.Start(TestData.NewFolder());
		Profile.Create("Bob");
		Assert.True(Profile.CreateGraveyard("Yard"));
		Assert.False(Profile.CreateGraveyard("Yard"));
		GraveyardInfo g = Assert.Single(Profile.ListGraveyards());
		Assert.Equal(("Yard", 0, 0, 0f, 0, (Texture)null), (g.name, g.day, g.money, g.reputation, g.diff, g.screenshot));
	}

	[Theory]
	[InlineData("days")]
	[InlineData("cash")]
	public void TheLeaderboardKeepsTheFewestDaysOrTheMostCash(string by) {
		Scenes.Start(TestData.NewFolder());
		for (int i = 1; i <= 12; i++) {
			// Because 5 and 7 are coprime with 13, i * 5 % 13 and i * 7 % 13 each take every value
			// from 1 to 12 once. Days are therefore distinct from 2 to 13 and cash from 100 to
			// 1200, so neither order has ties; for example, i = 1 gives 6 days and 700.
			Leaderboards2.RecordScore("P" + i, "G", i * 5 % 13 + 1, i * 7 % 13 * 100, 0);
		}
		// Cash is negated so that an ascending order puts the most cash first.
		Func<LeaderboardEntry, int> key = by == "days" ? e => e.days : e => -e.cash;
		List<LeaderboardEntry> all = Leaderboards2.GetList();
		Assert.Equal(12, all.Count);
		// Of the 12 scores, only the best 10 come back, in order.
		Assert.Equal(all.Select(key).OrderBy(k => k).Take(10), Leaderboards2.GetListSortedBy(by, 10).Select(key));
	}

	[Fact]
	public void EmptyListsRedirectToNaming() {
		Scenes.Start(TestData.NewFolder());
		TitleMenu menu = GameObject.Find("TitleMenu").GetComponent<TitleMenu>();
		// With no profile, asking for the profile list goes to profile naming instead.
		menu.SwitchToMode(MenuMode.ChooseProfile);
		Assert.Equal(MenuMode.EnterProfileName, menu.mode);
		Profile.Create("Bob");
		menu.SwitchToMode(MenuMode.ChooseProfile);
		Assert.Equal(MenuMode.ChooseProfile, menu.mode);
		menu.SwitchToMode(MenuMode.ChooseGraveyard);
		Assert.Equal(MenuMode.EnterGraveyardName, menu.mode);
		Profile.CreateGraveyard("Yard");
		menu.SwitchToMode(MenuMode.ChooseGraveyard);
		Assert.Equal(MenuMode.ChooseGraveyard, menu.mode);
	}

	[Theory]
	[InlineData("No")]
	[InlineData(null)]
	public void ATriedResolutionRevertsOnNoOrWhenItsCountdownEnds(string answer) {
		Open("Bob");
		Click("Options");
		Select("1920x1080");
		Assert.Equal(1920, Screen.width);
		Assert.True(Shows("Setting will revert in 15 seconds"));
		if (answer != null) {
			Click(answer);
		}
		else {
			// The countdown reads 1 second after 14.5 seconds, and one more second reverts the
			// resolution.
			Host.Wait(14.5f);
			Assert.True(Shows("Setting will revert in 1 second"));
			Host.Wait(1f);
		}
		Assert.Equal(1024, Screen.width);
		Assert.Single(Lines(l => l.Contains("*1024x768*")));
		// The tried resolution's choice is never stored.
		Assert.NotEqual(3, PlayerPrefs.GetInt("Resolution"));
	}
}
