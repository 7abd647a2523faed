/*
 * Tests localization end to end by writing key and translation files into a fresh folder, setting
 * the language and opening scenes through the host, then reading what the GUI transcript shows.
 * Localization keeps static state, so the constructor and Dispose both reset it by reflection.
 * Dispose also clears Translations' folder and language, so the next test starts untranslated.
 * Cash formatting is checked directly, with no translation files at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LanguageTests : IDisposable {
	// Localization keeps its dictionary in statics for the whole process (as in Unity), so each test starts and
	// ends with them as on a fresh start.
	static void ResetLocalization(int language) {
		// Every non-public static field of Localization is set: m_language gets the given language
		// and every other field gets null, so cached lookups are built again on next use.
		foreach (FieldInfo f in typeof(Localization).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) {
			f.SetValue(null, f.Name == "m_language" ? language : null);
		}
	}

	public LanguageTests() {
		// -1 is the starting language; the Cash theory below shows -1 formats like language 0.
		ResetLocalization(-1);
	}

	public void Dispose() {
		ResetLocalization(-1);
		Translations.folder = null;
		Translations.language = 0;
	}

	// Writes the translation files (name, text pairs) and opens the title scene with them.
	static void Start(int language, params string[] files) {
		// Translations.folder is set first, because the files below are written into it.
		Translations.folder = TestData.NewFolder();
		Translations.language = language;
		// Files come as (name, text) pairs, so an odd count would read past the end of the array
		// at files[i + 1].
		for (int i = 0; i < files.Length; i += 2) {
			File.WriteAllText(System.IO.Path.Combine(Translations.folder, files[i]), files[i + 1]);
		}
		// A saved graveyard holding 1500, for the graveyard list.
		string data = TestData.NewFolder();
		Directory.CreateDirectory(data + "/Bob");
		File.WriteAllText(data + "/Bob/Yard.xml", "<graveyard><gamestate><jobs money=\"1500\"/></gamestate></graveyard>");
		// The second folder holds one profile folder with one saved graveyard, so the title scene
		// has something to list.
		Scenes.Start(data);
	}

	[Fact]
	public void FrenchTitleScreenIsTranslatedShowsFrenchCashAndAsksBeforeQuitting() {
		// Line n of 2.txt translates line n of keys.txt, and {0} keeps its place in the translated
		// sentence.
		Start(2, "keys.txt", "Select Profile\nQuit to desktop\nCash\nA profile with name {0} already exists.",
			"2.txt", "Choisir un profil\nQuitter le jeu\nArgent\nUn profil nommé {0} existe déjà.");
		Host.Wait(4f);
		// The same wait and click the title screen tests use to reach the profile menu.
		HostInput.ClickAt(500, 400);
		Host.Frames(3);
		Assert.Contains("Choisir un profil", HostInput.Transcript);
		// "New" and "Ok" are not in the key file.
		HostInput.Click("XX #2");
		Host.Frames(3);
		Assert.Contains("Argent", HostInput.Transcript);
		// The saved 1500 is shown with a narrow no-break space between groups and a no-break space
		// before the sign, as in the language 2 rows below.
		Assert.Contains("1\u202F500\u00A0$", HostInput.Transcript);

		// Create returns the translated message with {0} filled by the name, rather than an empty
		// string.
		Assert.Equal("Un profil nommé Bob existe déjà.", Profile.Create("Bob"));

		HostInput.Click("Quitter le jeu");
		Host.Frames(3);
		Assert.Contains("Êtes-vous sur de vouloir quitter le jeu\u00A0?", HostInput.Transcript);
		Assert.False(Host.QuitRequested);
		// Cancelled with no profile left, the dialog goes on to profile naming.
		Directory.Delete(Profile.saveDirectoryPrefix, true);
		HostInput.Click("XX");
		Host.Frames(3);
		// An empty text field in the transcript means the naming view is showing.
		Assert.Contains("[text: ]", HostInput.Transcript);
		HostInput.Click("Quitter le jeu");
		Host.Frames(3);
		HostInput.Click("Quitter");
		Host.Frame();
		// Confirming sets QuitRequested after a single frame.
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void GermanFuneralReportBuildsItsSentencesFromTheWordForms() {
		Start(0, "keys.txt", "Bench\nRat", "0.txt", "Bank\nRatte",
			"german_words.txt", "Bank\nDie Bank\ndie Bank\ndie\nist\nRatte\nDie Ratte\ndie Ratte\ndie\nist");
		JobManager manager = Scenes.Add<JobManager>("JobManager");
		manager.jobTypeDef = new JobTypeDef[] { new JobTypeDef { lowerPrice = 10, upperPrice = 100 } };
		SquareItemType bench = Scenes.Add<SquareItemType>("Bench");
		bench.fullName = "Bench";
		SquareItemType rat = Scenes.Add<SquareItemType>("Rat");
		rat.fullName = "Rat";
		Job job = new Job();
		// LikeSatisfied builds the thanks sentence and DislikeUnsatisfied builds the unhappy one.
		job.report = new List<ReportEntry> {
			new ReportEntry(EntryType.LikeSatisfied, bench, 20), new ReportEntry(EntryType.DislikeUnsatisfied, rat, -5)
		};
		// DisplayReport draws GUI, so it must run between BeginGUI and EndGUI for its text to
		// reach the transcript.
		HostInput.BeginGUI();
		job.DisplayReport();
		HostInput.EndGUI();
		Assert.Contains("Vielen Dank für die Bank, die wir uns gewünscht haben.", HostInput.Transcript);
		Assert.Contains("Die Ratte bei dem Grab ist etwas unglücklich.", HostInput.Transcript);
	}

	[Fact]
	public void LocalizeGUITextReplacesItsKeyAtStartAndTipsAreTranslated() {
		Start(2, "keys.txt", "Graveyard\nA delivery van has arrived.\nOk", "2.txt", "Cimetière\nLa camionnette est arrivée.\nD'accord");
		GUIText text = Scenes.Text("Title", "Graveyard");
		text.gameObject.AddComponent<LocalizeGUIText>();
		Tutorials tutorials = Scenes.Add<Tutorials>("Tutorials");
		tutorials.stage = 5;
		tutorials.tips = new[] { new Tutorials.Tip { name = "van", text = "A delivery van has arrived." } };
		Tutorials.ShowTip("van");
		// The single frame runs LocalizeGUIText's start and draws the tip, and the tip's Ok button
		// is translated too.
		Host.Frame();
		Assert.Equal("Cimetière", text.text);
		Assert.Contains("La camionnette est arrivée.", HostInput.Transcript);
		Assert.Contains("[D'accord]", HostInput.Transcript);
	}

	// Languages 1 and 2 put the sign after with a no-break space (2 groups digits as fr-FR does); others before.
	[Theory]
	[InlineData(2, 0, "0\u00A0$")]
	[InlineData(2, 1500, "1\u202F500\u00A0$")]
	[InlineData(2, 5000, "5\u00A0k$")]
	[InlineData(2, 2000000, "2\u00A0M$")]
	[InlineData(2, -5000, "-5\u202F000\u00A0$")]
	[InlineData(1, 0, "0\u00A0$")]
	[InlineData(1, 1500, "1,500\u00A0$")]
	[InlineData(1, 5000, "5\u00A0k$")]
	[InlineData(1, 3000000, "3\u00A0M$")]
	[InlineData(1, -1500, "-1,500\u00A0$")]
	[InlineData(0, 0, "$0")]
	[InlineData(0, 1500, "$1,500")]
	[InlineData(0, 5000, "$5k")]
	[InlineData(0, 2000000, "$2M")]
	[InlineData(-1, -5000, "$-5,000")]
	public void CashFormatsPerLanguageGroup(int language, int amount, string expected) {
		// Only the language is set here, with no folder, so Cash works without any translation
		// files.
		ResetLocalization(language);
		Assert.Equal(expected, Localization.Cash(amount));
	}
}
