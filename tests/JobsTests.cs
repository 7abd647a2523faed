/*
 * Tests ordinary burial jobs from the visitor's offer to the family's pay. Cars and their NPCs
 * come and go through the queue, and the delivery van and end-game visitor appear. Open loads a
 * seeded main scene at difficulty 0 with no tips or wandering creatures. NewGrave makes a
 * two-square grave with its headstone just after it. NewJob builds a job from one liked and at
 * most one disliked item. Furnished lays out a grave whose score and report lines the tests check.
 * Several tests set a job's state and a car by hand, then let frames run the car's visit.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobsTests {
	// The main scene with the default graveyard, no tips, and no creatures to wander in.
	static void Open() {
		Scenes.Start(TestData.NewFolder());
		Host.LoadLevel("Main Scene");
		UnityEngine.Random.seed = 1;
		// Difficulty is static and carries between tests, so it is set here and a test that
		// changes it sets it back at its end.
		Difficulty.current = 0;
		Tutorials.instance.showTutorials = false;
		TestData.StillCreatures();
		Host.Frame();
	}

	static void Until(Func<bool> done) {
		for (float end = Time.time + 30; !done() && Time.time < end; ) {
			Host.Frame();
		}
		Assert.True(done());
	}

	static bool Shows(string start) { return HostInput.Transcript.Any(l => l.StartsWith(start)); }
	/// <summary>
	/// Checks position on the ground plane within 0.05 units, taking y as 0.
	/// </summary>
	static void At(float x, float z, Component c) { Assert.True(Vector3.Distance(new Vector3(x, 0, z), c.transform.position) < 0.05f); }
	static Square Sq(int x, int y) { return Grid.GetSquare(new IntVector2(x, y)); }
	static SquareItemType Type(string name) { return Grid.GetSquareItemTypeFromName(name); }

	static Grave NewGrave(int x, int y) {
		Grave grave = new Grave(new[] { Sq(x, y), Sq(x, y + 1) });
		grave.headStone = Grid.PlaceItem(new IntVector2(x, y + 2), Type("Headstone"));
		return grave;
	}

	static Job NewJob(int type, string like, string dislike) {
		// A null dislike gives an empty array, so the job dislikes nothing.
		return new Job { name = "Ann", type = type, likes = new[] { Type(like) }, dislikes = dislike == null ? new SquareItemType[0] : new[] { Type(dislike) } };
	}

	// Grave (4,12)-(4,13), headstone at (4,14): a tree, flowers, a magic angel, a dirt path from the road.
	static Job Furnished(Job job) {
		Grave grave = NewGrave(4, 12);
		Grid.PlaceItem(new IntVector2(3, 12), Type("Tree"));
		Grid.PlaceItem(new IntVector2(5, 13), Type("Flowers"));
		Grid.PlaceItem(new IntVector2(5, 11), Type("Angel statue"));
		foreach (Square s in new[] { Sq(5, 14), Sq(5, 15), Sq(6, 15), Sq(7, 15), Sq(8, 15), Sq(9, 15), Sq(9, 16), Sq(9, 17), Sq(9, 18), Sq(9, 19) }) {
			s.tileType = TileType.DirtPath;
		}
		// ConnectPaths has to run after the tiles change, so the grave counts as reached by a path
		// from the road.
		SaveLoad.instance.pathTool.ConnectPaths();
		job.grave = grave;
		return job;
	}

	[Theory]
	[InlineData("Accept")]
	[InlineData("Decline")]
	public void AVisitorsOfferIsTakenOrSentAway(string answer) {
		Open();
		// Clicking the sedan icon walks the player to (6,19) and opens the offer with its
		// $200-$400 price.
		Until(() => Shows("[Sedan icon]"));
		HostInput.Click("Sedan icon");
		Until(() => HostInput.Transcript.Contains("$200-$400"));
		At(6, 19, Player.transform);
		Job job = GameObject.Find("Job visitor(Clone)").GetComponent<JobNPC>().job;
		Assert.Contains("[image: " + job.likes[0].icon.name + "]", HostInput.Transcript);
		Assert.Contains("[image: " + job.dislikes[0].icon.name + "]", HostInput.Transcript);
		HostInput.Click(answer);
		// Six seconds later the sedan and its icon are gone whichever answer was given.
		Host.Wait(6);
		Assert.Equal(answer == "Accept", JobManager.instance.jobs.Contains(job));
		Assert.Null(GameObject.Find("Sedan(Clone)"));
		Assert.False(Shows("[Sedan icon]"));
	}

	[Fact]
	public void AnAssignedGravesFuneralIsHeldReportedAndPaid() {
		Open();
		Job job = Furnished(NewJob(0, "Tree", "Flowers"));
		// The zombie is noted before the funeral, so the report carries its penalty.
		job.sawZombie = true;
		Grave grave = job.grave;
		job.Accept();
		job.Assign(grave);
		Until(() => job.state == JobState.FuneralStart);
		Host.Frame();
		Assert.Equal(3, Host.SceneObjects.Count(g => g.name == "Funeralgoer(Clone)"));
		Until(() => Shows("[Old car icon]"));
		Assert.True(grave.finished);
		Assert.Equal(1, JobManager.instance.population);
		HostInput.Click("Old car icon");
		Until(() => HostInput.Transcript.Contains("Report: Ann"));
		foreach (string line in new[] { "The Angel statue near our grave is wonderful!", "$80", "Thanks for giving us the Tree that we asked for.",
			"-\u00A0$20", "The grave has room around it.", "A path leads to the grave.", "$150", "We saw a zombie at the funeral!", "-\u00A0$80", "$100" }) {
			Assert.Contains(line, HostInput.Transcript);
		}
		HostInput.Click("Ok");
		Host.Wait(6);
		// Money goes from 500 to 600 with the report's $100.
		Assert.Equal(600, JobManager.instance.money);
		Assert.Equal(JobState.Finished, job.state);
		Assert.Null(GameObject.Find("Old car(Clone)"));
		Assert.DoesNotContain(Host.SceneObjects, g => g.name == "Funeralgoer(Clone)");
	}

	[Theory]
	[InlineData("walled in", "We could not reach the grave.")]
	[InlineData("bare", "The grave is not worth what we asked for.")]
	[InlineData("none", "There was no grave for our loved one.")]
	public void AFuneralTheFamilyWontPayFor(string grave, string why) {
		Open();
		Job job = NewJob(0, "Tree", null);
		job.daysLeft = 1;
		job.Accept();
		if (grave == "none") {
			// With one day left and no grave assigned, the day's end leaves the job with no grave.
			TimeManager.DayEnd();
		}
		else {
			job.Assign(NewGrave(2, 3));
			// "bare" empties (2,5), the headstone's square, and "walled in" blocks the nine
			// squares around the grave and headstone.
			foreach (Square s in grave == "bare" ? new[] { Sq(2, 5) } : new[] { Sq(1, 2), Sq(2, 2), Sq(3, 2), Sq(1, 3), Sq(3, 3), Sq(1, 4), Sq(3, 4), Sq(1, 5), Sq(3, 5) }) {
				Grid.ReplaceSquare(s.location, Type(grave == "bare" ? "Empty" : "Blocked"));
			}
		}
		Until(() => Shows("[Old car icon]"));
		HostInput.Click("Old car icon");
		Until(() => HostInput.Transcript.Contains(why));
		Assert.Contains("We're not paying for this funeral.", HostInput.Transcript);
		HostInput.Click("Ok");
		Host.Frame();
		// Refusing to pay leaves money at 500 and reputation at 0.4.
		Assert.Equal(500, JobManager.instance.money);
		Assert.Equal(0.4f, JobManager.instance.reputation, 3);
	}

	[Fact]
	public void CarsLeaveTheQueueApartWaitForThePlayerAndTheDayEndReschedulesAFuneral() {
		Open();
		Job job = NewJob(1, "Tree", null);
		job.Accept();
		job.Assign(NewGrave(4, 12));
		// The player starts away from the cars' stops, so the visitor has to wait for the player.
		Player.transform.position = new Vector3(4, 0, 18);
		Host.Wait(4);
		CarController visitor = GameObject.Find("Sedan(Clone)").GetComponent<CarController>();
		CarController hearse = GameObject.Find("Family car(Clone)").GetComponent<CarController>();
		// At 4 s the visitor has left the queue past x = -2 while the hearse still waits at x =
		// -3; three seconds later the hearse follows.
		Assert.True(visitor.transform.position.x > -2);
		Assert.Equal(-3, hearse.transform.position.x, 1);
		Host.Wait(3);
		Assert.True(hearse.transform.position.x > -2);
		Host.Wait(4);
		// The visitor waits at z of about 20 until the player comes near, then drives on to
		// (4,19).
		Assert.Equal(20.2f, visitor.transform.position.z, 0);
		Player.transform.position = new Vector3(8, 0, 16);
		Host.Wait(2);
		At(4, 19, visitor);
		// The day's end reschedules the unfinished funeral, and the hearse is destroyed by the
		// next frame.
		TimeManager.DayEnd();
		Assert.Contains(job, FuneralScheduler.scheduled);
		Host.Frame();
		Assert.False(hearse);
	}

	[Fact]
	public void TheVanOpensTheBuyMenuAndTheEndGameVisitorEndsTheGame() {
		Open();
		// A delivery time of 0 and a goal population of 0 bring the van and the mayor at once.
		JobScheduler.instance.deliveryTime = 0;
		EndgameManager.instance.goalPopulation = 0;
		Until(() => Shows("[Mayor's car icon]"));
		HostInput.Click("Delivery van icon");
		// The tools on the toolbar, one of each owned from the start; Paving is not won yet.
		Until(() => HostInput.Transcript.Contains("Owned: 1, available: 10"));
		Assert.Equal(new[] { "Walk $50", "Path $100" }, HostInput.Transcript.Where(l => l.Contains(" $")));
		// The second tool costs $100, so money goes from 500 to 400.
		HostInput.Click("Buy #2");
		Host.Frames(2);
		Assert.Contains("Owned: 2, available: 9", HostInput.Transcript);
		Assert.Equal(400, JobManager.instance.money);
		// At $60 only the $50 tool can be bought, leaving a single Buy button.
		JobManager.instance.money = 60;
		Host.Frames(2);
		Assert.Single(HostInput.Transcript, "[Buy]");
		HostInput.Click("Close");
		Host.Frame();
		HostInput.Click("Mayor's car icon");
		Until(() => HostInput.Transcript.Contains("Congratulations!"));
		HostInput.Click("End Game");
		Host.Wait(1.5f);
		Assert.Contains("[View Local Leaderboards]", HostInput.Transcript);
		Assert.True(TimeManager.Paused);
		// Ending the game writes the player's record and marks the save as ended.
		Assert.Contains("playerName=\"default\"", File.ReadAllText(Application.persistentDataPath + "/endgameRecords.xml"));
		Assert.Contains("<endgame ended=\"true\" />", File.ReadAllText(Profile.saveDirectoryPrefix + "default.xml"));
	}

	[Fact]
	public void TheReportScoresEachThingAndThePayIsCapped() {
		Open();
		Job job = Furnished(NewJob(0, "Tree", "Flowers"));
		job.valuableEnough = job.reachable = true;
		job.CreateReport();
		// The entries come in report order, with each one's total.
		Assert.Equal(new[] { 80, 100, -20, 5, 5, 150 }, job.report.Select(e => e.total));
		job.scoreAtFuneral = Value.ScoreGrave(job.grave, job);
		Assert.Equal(320, job.scoreAtFuneral);
		// ClampFuneralScore brings the score of 320 down to 100.
		Assert.Equal(100, job.ClampFuneralScore());
		// A cobble tile at the path's start raises the path entry to 10.
		Sq(5, 14).tileType = TileType.CobblePath;
		job.CreateReport();
		Assert.Equal(10, job.report.Single(e => e.subject == JobManager.instance.pathReport).total);
		// Removing (9,17) breaks the path, so the unconnected path entry appears as a But.
		Sq(9, 17).tileType = TileType.None;
		SaveLoad.instance.pathTool.ConnectPaths();
		job.CreateReport();
		Assert.Equal(EntryType.But, job.report.Single(e => e.subject == JobManager.instance.unconnectedPathReport).type);
	}

	// A perfect grave (flowers are not disliked here) is tipped a tenth of its capped score, but at least 2.
	[Theory]
	[InlineData(100, 10)]
	[InlineData(10, 2)]
	public void APerfectGravesTip(int upperPrice, int tip) {
		Open();
		JobManager.instance.jobTypeDef[0].upperPrice = upperPrice;
		Job job = Furnished(NewJob(0, "Tree", null));
		job.valuableEnough = job.reachable = true;
		job.CreateReport();
		// An upper price of 100 gives a tip of 10; an upper price of 10 gives a tenth of 1, raised
		// to 2.
		Assert.Equal(tip, job.tip);
		Assert.Equal(370, Value.ScoreGrave(job.grave, job));
	}

	// Normal items carry the difficulty's markup; the zombie penalty is its share of the whole score.
	[Theory]
	[InlineData(1, 305, -106)]
	public void TheZombiePenaltyIsTheDifficultysShare(int difficulty, int score, int penalty) {
		Open();
		Difficulty.current = difficulty;
		Job job = Furnished(NewJob(0, "Tree", "Flowers"));
		job.valuableEnough = job.reachable = true;
		Assert.Equal(score, Value.ScoreGrave(job.grave, job));
		job.sawZombie = true;
		job.CreateReport();
		Assert.Equal(penalty, job.report.Single(e => e.type == EntryType.Zombies).total);
		// At difficulty 1 the score is 305, and scoring again with the zombie seen gives 305 - 106
		// = 199.
		Assert.Equal(score + penalty, Value.ScoreGrave(job.grave, job));
		Difficulty.current = 0;
	}

	// At its stop a car holds the funeral of a job the family will pay for, and otherwise lets its NPC out.
	[Theory]
	[InlineData("paid", "Funeral(Clone)", JobState.FuneralStart)]
	[InlineData("rejected", "Mourner(Clone)", JobState.Rejected)]
	[InlineData("cheap", "Mourner(Clone)", JobState.FuneralStart)]
	[InlineData("no job", "Mourner(Clone)", JobState.Assigned)]
	public void AtItsStopACar(string kind, string appears, JobState after) {
		Open();
		// The cheap job's grave is made only after the car is spawned, so it is in place before
		// the car reaches its stop.
		Job job = kind == "cheap" ? NewJob(3, "Tree", null) : Furnished(NewJob(0, "Tree", null));
		job.state = kind == "rejected" ? JobState.Rejected : JobState.Assigned;
		JobScheduler s = JobScheduler.instance;
		// The car uses road 2 with its NPC and parking spot.
		CarController car = Car.SpawnCar(Car.RandomCar(0), s.roads[2], s.npcs[2], s.spots[2]);
		car.job = kind == "no job" ? null : job;
		if (kind == "cheap") {
			job.grave = NewGrave(16, 10);
		}
		Until(() => GameObject.Find(appears));
		Assert.Equal(after, job.state);
		// In every case the stopped car blocks (11,19).
		Assert.Equal(Grid.blockingType, Sq(11, 19).type);
	}

	[Theory]
	[InlineData(JobState.Assigned, true)]
	[InlineData(JobState.Rejected, false)]
	public void TheDaysEndCleansUpACar(JobState state, bool rescheduled) {
		Open();
		Job job = NewJob(0, "Tree", null);
		job.state = state;
		JobScheduler s = JobScheduler.instance;
		CarController car = Car.SpawnCar(Car.RandomCar(0), s.roads[2], s.npcs[2], s.spots[2]);
		car.job = job;
		Until(() => GameObject.Find("Mourner(Clone)"));
		// Cleanup reschedules the funeral only for an Assigned job; the next frame the car and
		// mourner are gone and (11,19) is free again.
		car.Cleanup();
		Assert.Equal(rescheduled, FuneralScheduler.scheduled.Contains(job));
		Host.Frame();
		Assert.False(car);
		Assert.Null(GameObject.Find("Mourner(Clone)"));
		Assert.Equal(Grid.noItemType, Sq(11, 19).type);
		Assert.False(Shows("[Old car icon]"));
	}
}
