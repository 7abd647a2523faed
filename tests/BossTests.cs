/*
 * Runs the boss job through its whole life in the main scene. The scene offers it through a hearse
 * visitor and the player accepts it. Lithodes unlock it, the boss funeral follows, and the player
 * chooses a prize. The tests also check that the job survives a save and load, and that it fails
 * when its days run out. Each test opens a seeded scene through Open and drives it with Host
 * frames and waits. It reads what the screen shows from HostInput.Transcript. Open(false) reloads
 * the level on the same data folder, which is how a test checks what a save or a day's end kept.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests {
	// The main scene with no tips and no creatures; the baron's commission is the current boss job.
	static BossJob Open(bool fresh = true) {
		// Only a fresh run gets a new data folder; Open(false) keeps the folder, so a graveyard
		// saved earlier is loaded back.
		if (fresh) {
			Scenes.Start(TestData.NewFolder());
		}
		Host.LoadLevel("Main Scene");
		// The seed is set after the level has loaded, so the random draws that follow start at the
		// same point on every run.
		UnityEngine.Random.seed = 1;
		Tutorials.instance.showTutorials = false;
		TestData.StillCreatures();
		// One frame lets the scene's startup run before the current boss job is read.
		Host.Frame();
		return JobManager.CurrentBossJob();
	}

	/// <summary>
	/// Runs frames until the condition holds or 30 seconds of game time pass, then asserts it; a
	/// condition that never holds fails the test instead of looping forever.
	/// </summary>
	static void Until(Func<bool> done) {
		for (float end = Time.time + 30; !done() && Time.time < end; ) {
			Host.Frame();
		}
		Assert.True(done());
	}

	/// <summary>
	/// Matches by prefix, so an icon label matches however its line continues.
	/// </summary>
	static bool Shows(string start) { return HostInput.Transcript.Any(l => l.StartsWith(start)); }

	[Fact]
	public void TheBossVisitorOffersTheJobAndAcceptingPansToTheStructure() {
		BossJob job = Open();
		// Five seconds at the starting population bring no hearse; only after the population is
		// raised to 5 does the boss visitor come.
		Host.Wait(5);
		Assert.False(Shows("[Hearse icon]"));
		JobManager.instance.population = 5;
		Until(() => Shows("[Hearse icon]"));
		HostInput.Click("Hearse icon");
		Until(() => Shows("Special Job"));
		Assert.Contains("We will be burying them sometime in the next 5 days. If you can have the Mausoleum ready by then, we will pay handsomely.", HostInput.Transcript);
		// Maybe Later closes the offer but leaves the job Available, so clicking the icon again
		// reopens it.
		HostInput.Click("Maybe Later");
		Host.Frames(2);
		Assert.False(Shows("Special Job"));
		Assert.Equal(BossState.Available, job.state);
		HostInput.Click("Hearse icon");
		Until(() => Shows("Special Job"));
		HostInput.Click("Accept");
		// After accepting, the heir leaves, square (16,19) is blocked and the camera moves to the
		// structure's viewing location while the prizes image shows.
		Host.Wait(1.5f);
		Assert.Equal(BossState.Accepted, job.state);
		Assert.Null(GameObject.Find("Baron's heir(Clone)"));
		Assert.Same(Grid.blockingType, Grid.GetSquare(new IntVector2(16, 19)).type);
		Assert.Contains("[image: Prizes]", HostInput.Transcript);
		Assert.Equal(job.structure.viewingLocation, Camera.main.transform.position);
		// Four seconds later the prizes image is gone and the camera is back at (9.5, 20, 9.5).
		Host.Wait(4);
		Assert.False(Shows("[image: Prizes]"));
		Assert.Equal(new Vector3(9.5f, 20, 9.5f), Camera.main.transform.position);
	}

	[Fact]
	public void TheLithodesUnlockTheJobAndItsFuneralRevealsPrizesOneOfWhichIsTaken() {
		BossJob job = Open();
		job.Accept();
		// Twelve lithodes against the job's cost unlock it within a frame and leave 2, so 10 were
		// spent.
		Player.lithodes = 12;
		Host.Frame();
		Assert.Equal(BossState.Unlocked, job.state);
		Assert.Equal(2, Player.lithodes);
		Assert.True(job.structure.niceObject.active && !job.structure.plainObject.active);
		Assert.True(job.structure.emitter.particleCount > 0);
		// By the time the hearse icon appears, three funeralgoers are out and the boss is buried,
		// counting as the one member of the population.
		Until(() => Shows("[Hearse icon]"));
		Assert.Equal(3, Host.SceneObjects.Count(g => g.name == "Funeralgoer(Clone)"));
		Assert.Equal(BossState.Buried, job.state);
		Assert.Equal(1, JobManager.instance.population);
		HostInput.Click("Hearse icon");
		Until(() => Shows("Choose a prize"));
		Assert.Equal(BossState.Complete, job.state);
		Assert.Contains("Tractor", HostInput.Transcript);
		Assert.Contains("Paving", HostInput.Transcript);
		Assert.False(Shows("[Paving]"));
		// Take #2 takes Paving, the second prize, which then shows as [Paving] and ends the
		// funeral's crowd.
		HostInput.Click("Take #2");
		Host.Frames(2);
		Assert.False(Shows("Choose a prize"));
		Assert.True(Shows("[Paving]"));
		Assert.DoesNotContain(Host.SceneObjects, g => g.name == "Funeralgoer(Clone)");
		// The leaving hearse cleaned up at the day's end brings no second funeral.
		TimeManager.DayEnd();
		Assert.False(FuneralScheduler.bossFuneralScheduled);
		// Reloading the level on the same folder still shows Paving.
		Open(false);
		Assert.True(Shows("[Paving]"));
	}

	// An unlocked job's funeral buries the boss; one sent again after the burial only brings the NPC back.
	[Theory]
	[InlineData(BossState.Unlocked, 1)]
	[InlineData(BossState.Buried, 0)]
	public void SaveAndLoadKeepTheBossJobTheStructureAndThePendingFuneral(BossState state, int burials) {
		BossJob job = Open();
		job.Accept();
		Player.lithodes = 10;
		Host.Frame();
		// A Buried job has already had its burial before saving, so its funeral after loading adds
		// no one; an Unlocked one adds 1.
		if (state == BossState.Buried) {
			job.Burial();
		}
		// Two revealed prizes with one allowed show two Take buttons after loading.
		ProgressRewardManager.RevealNextPrizes(2);
		ProgressRewardManager.AllowOnePrize();
		SaveLoad.SaveGraveyard(Profile.currentGraveyard + ".xml");
		job = Open(false);
		Assert.Equal(state, job.state);
		Assert.True(job.showInJobQueue);
		Assert.True(job.structure.niceObject.active);
		Assert.Equal(2, HostInput.Transcript.Count(l => l == "[Take]"));
		int population = JobManager.instance.population;
		Until(() => Shows("[Hearse icon]"));
		Assert.Equal(population + burials, JobManager.instance.population);
	}

	[Fact]
	public void AnAcceptedBossJobFailsWhenItsDaysRunOut() {
		BossJob job = Open();
		job.Accept();
		// With 2 days left one day's end leaves 1 and the job still Accepted; the count survives a
		// reload, and the next day's end fails the job and drops it from the queue.
		job.daysLeft = 2;
		TimeManager.DayEnd();
		Assert.Equal((BossState.Accepted, 1), (job.state, job.daysLeft));
		job = Open(false);
		Assert.Equal(1, job.daysLeft);
		TimeManager.DayEnd();
		Assert.Equal(BossState.Failed, job.state);
		Assert.False(job.showInJobQueue);
	}

	[Theory]
	[InlineData(BossState.Accepted, 9, false)]
	[InlineData(BossState.Accepted, 10, true)]
	[InlineData(BossState.Available, 12, false)]
	public void UnlockingNeedsTheJobAcceptedAndEnoughLithodes(BossState state, int lithodes, bool can) {
		Player.lithodes = lithodes;
		// CanUnlock needs both the Accepted state and at least requiredLithodes: 9 is refused, 10
		// passes, and 12 is refused for a job still Available.
		Assert.Equal(can, new BossJob { state = state, requiredLithodes = 10 }.CanUnlock());
	}

	[Theory]
	[InlineData(BossState.Available, false, false, false)]
	[InlineData(BossState.Accepted, true, false, false)]
	[InlineData(BossState.Unlocked, true, true, true)]
	[InlineData(BossState.Buried, true, true, true)]
	[InlineData(BossState.Complete, false, true, false)]
	[InlineData(BossState.Failed, false, false, false)]
	public void LoadingAStateSetsTheQueueTheStructureAndTheFuneral(BossState state, bool queued, bool nice, bool funeral) {
		BossJob job = Open();
		// LoadState sets the queue flag, the structure's look and the funeral from the state
		// alone; for example, Complete shows the nice structure but is off the queue with no
		// funeral.
		job.LoadState(state);
		Assert.Equal(queued, job.showInJobQueue);
		Assert.Equal(nice, job.structure.niceObject.active);
		Assert.Equal(!nice, job.structure.plainObject.active);
		Assert.Equal(funeral, FuneralScheduler.bossFuneralScheduled);
	}
}
