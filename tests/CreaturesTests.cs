/*
 * Tests the main scene's creatures, along with the lithode particle pickup and NPC paths. The
 * creatures are the wandering zombie, the ghost that ends the day when it touches the player, and
 * Kranky, who digs up shards. Open loads a seeded run set past the tutorial's stages. It sets the
 * resurrection flag before the level loads, so the scene starts with it. Tests switch off the
 * creatures they don't watch, so those creatures can't move into the way, touch the player or draw
 * random numbers. Until polls for up to 30 seconds of game time. Sq and Get are shorthand for
 * reading squares and named components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CreaturesTests {
	// The main scene on a seeded run, past the tutorial's stages; tips only when asked for.
	static void Open(bool tips = false, bool resurrection = false) {
		Scenes.Start(TestData.NewFolder());
		MainScene.resurrection = resurrection;
		Host.LoadLevel("Main Scene");
		UnityEngine.Random.seed = 3;
		// Stage and tips are set after the level loads, before the first frame runs.
		Tutorials.instance.stage = 5;
		Tutorials.instance.showTutorials = tips;
		Host.Frame();
	}

	static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	static void Until(Func<bool> done) {
		for (float end = Time.time + 30; !done() && Time.time < end; ) {
			Host.Frame();
		}
		Assert.True(done());
	}

	static Square Sq(int x, int y) {
		return Grid.GetSquare(new IntVector2(x, y));
	}

	[Fact]
	public void AZombieWandersAroundBlockedSquaresAndSentHomeWalksToItsGraveAndIsGone() {
		Open();
		// The ghost is switched off so it can't reach the player while the zombie is watched.
		GameObject.Find("Ghost").active = false;
		Zombie zombie = Get<Zombie>("Zombie");
		HashSet<Square> visited = new HashSet<Square>();
		float speed = 0;
		// Over 1000 frames every square the zombie stands on must be passable, and it must cover
		// more than 10 different squares.
		for (int i = 0; i < 1000; i++) {
			Host.Frame();
			Square here = Grid.WorldToGridSquare(zombie.transform.position);
			Assert.True(here.Passable);
			visited.Add(here);
			// MoveIdleBlend reads the speed in Update, where it still holds the last frame's until LateUpdate.
			speed = Mathf.Max(speed, zombie.controller.CurrentSpeed);
			Assert.True(zombie.animation.IsPlaying(speed > 0.3f ? "walk" : "idle"));
			speed = zombie.controller.CurrentSpeed;
		}
		Assert.True(visited.Count > 10);

		// Nothing in the game calls GoHome, so the test sends the zombie home.
		Grave grave = new Grave(new[] { Sq(14, 14), Sq(14, 15) });
		// The expected end is the first valid square around the grave, as seen from the zombie's
		// position.
		Square home = Funeral.ValidSquares(grave, Grid.WorldToGridPosition(zombie.transform.position))[0];
		zombie.GoHome(grave);
		Vector3 last = zombie.transform.position;
		// The loop stops once the zombie is destroyed, because a destroyed Unity object compares
		// as false. Its position is recorded before each frame, so last is where it stood just
		// before it was removed.
		for (int i = 0; i < 1500 && zombie; i++) {
			last = zombie.transform.position;
			Host.Frame();
		}
		Assert.False(zombie);
		Assert.Equal(home, Grid.WorldToGridSquare(last));
	}

	[Fact]
	public void AFuneralAZombieComesNearReportsTheZombiePenalty() {
		Open();
		GameObject.Find("Ghost").active = false;
		Grave grave = new Grave(new[] { Sq(14, 14), Sq(14, 15) });
		// The headstone goes at (14,16), the square after the grave.
		grave.headStone = Grid.PlaceItem(new IntVector2(14, 16), Grid.GetSquareItemTypeFromName("Headstone"));
		Job job = new Job { name = "Ann", likes = new[] { Grid.GetSquareItemTypeFromName("Tree") }, dislikes = new SquareItemType[0] };
		job.Accept();
		// Assigning the grave to an accepted job brings its funeral, whose goers the zombie is
		// then moved beside.
		job.Assign(grave);
		Until(() => GameObject.Find("Funeralgoer(Clone)"));
		Assert.False(job.sawZombie);
		// One unit from a funeralgoer is close enough for the job to note the zombie within a
		// single frame.
		Get<Zombie>("Zombie").transform.position = GameObject.Find("Funeralgoer(Clone)").transform.position + Vector3.right;
		Host.Frame();
		Assert.True(job.sawZombie);
		Until(() => HostInput.Transcript.Any(l => l.StartsWith("[Old car icon]")));
		HostInput.Click("Old car icon");
		Until(() => HostInput.Transcript.Contains("We saw a zombie at the funeral!"));
	}

	[Fact]
	public void AGhostFadesInMovesAndTouchingThePlayerEndsTheDayOnceTheTipIsClosed() {
		Open();
		GhostStartStop ghost = Get<GhostStartStop>("Ghost");
		// At 1.5 s the ghost is still fading in, with red at about 0.35, and can neither move nor
		// be touched.
		Host.Wait(1.5f);
		Assert.Equal(0.35f, ghost.ghostRenderer.material.color.r, 1);
		Assert.False(ghost.ghostMovement.enabled || ghost.ghostCollider.active);
		// By 3.1 s it has its full colour and moves and collides.
		Host.Wait(1.6f);
		Assert.Equal(new Color(0.7f, 0.9f, 1f), ghost.ghostRenderer.material.color);
		Assert.True(ghost.ghostMovement.enabled && ghost.ghostCollider.active);
		Vector3 start = ghost.transform.position;
		Host.Wait(3);
		Assert.NotEqual(start, ghost.transform.position);

		// Tips are turned on so the catch opens a tip and pauses time.
		Tutorials.instance.showTutorials = true;
		ghost.ghostMovement.chasesPlayer = true;
		// The player walks toward (0,16) while the ghost chases it, until the catch pauses the
		// game.
		MoveControllerPathfinder.instance.MoveToSquare(Sq(0, 16));
		Until(() => TimeManager.Paused);
		Host.Frame();
		Assert.Contains("A ghost! Ring the bell to chase it away.", HostInput.Transcript);
		Vector3 caught = Player.transform.position;
		// With the tip open, a second passes and the day stays 1; only closing the tip ends the
		// day, and the player stays where caught.
		Host.Wait(1);
		Assert.Equal(1, TimeManager.instance.day);
		HostInput.Click("Ok");
		Host.Frames(3);
		Assert.Equal(2, TimeManager.instance.day);
		Assert.Equal(caught, Player.transform.position);
		// The day's end cleans up the ghost and the zombie; Kranky stays.
		Assert.Null(GameObject.Find("Ghost"));
		Assert.Null(GameObject.Find("Zombie"));
		Assert.NotNull(GameObject.Find("Kranky"));
	}

	[Fact]
	public void KrankyWandersIdlesAndFromDayFiveDigsUpALithodeShard() {
		Open();
		Kranky kranky = Get<Kranky>("Kranky");
		Animation anims = kranky.animation;
		// A second in, Kranky walks, with the walk animation near full weight and run near none.
		Host.Wait(1);
		Assert.True(kranky.controller.CurrentSpeed > 0);
		Assert.Equal(1, anims["walk"].weight, 1);
		Assert.Equal(0, anims["run"].weight, 1);
		// Once Kranky has been idle for 0.8 s, walk has faded out and idle is at full weight.
		Until(() => kranky.controller.IdleTime > 0.8f);
		Assert.True(anims["walk"].weight <= 0);
		Assert.Equal(1, anims["idle"].weight);
		Assert.Null(GameObject.Find("Lithode Shard(Clone)"));

		// Digging starts only from day 5; a digChance of 1 makes it certain on the next chance.
		TimeManager.instance.day = 5;
		kranky.digChance = 1;
		Until(() => GameObject.Find("Lithode Shard(Clone)"));
		Assert.True(anims.IsPlaying("dig"));
		// The dig throws 15 dirt particles, and the shard lies at the position of the square
		// Kranky stands on.
		Assert.Equal(15, kranky.dirtParticles.particleCount);
		Assert.Equal(Grid.WorldToGridSquare(kranky.transform.position).transform.position, GameObject.Find("Lithode Shard(Clone)").transform.position);
	}

	[Fact]
	public void LithodeParticlesReachThePlayerAndEachAddsOneLithode() {
		// Tips on and resurrection set: the level starts with a lithode stream of 5 particles.
		Open(true, true);
		ParticleEmitter stream = Get<ParticleEmitter>("Lithode Stream");
		// The sum of lithodes held and particles still flying must stay equal to this total every
		// frame, so each particle that reaches the player adds exactly one.
		int total = Player.lithodes + stream.particleCount;
		Assert.Equal(5, stream.particleCount);
		Host.Wait(2.1f);
		Assert.Contains("Collect lithodes to buy upgrades.", HostInput.Transcript);
		// By 2.1 s the stream has stopped emitting by itself, so from here on only Emit adds
		// particles.
		Assert.False(stream.emit);
		// Particles emitted after the first frames are drawn in too.
		stream.Emit(2);
		total += 2;
		for (int i = 0; i < 1000 && stream.particleCount > 0; i++) {
			Host.Frame();
			Assert.Equal(total, Player.lithodes + stream.particleCount);
		}
		Assert.Equal(0, stream.particleCount);
		List<string> screen = HostInput.Transcript;
		// The number shown right after the lithode image is the final total.
		Assert.Equal(total.ToString(), screen[screen.IndexOf("[image: Lithodes]") + 1]);
		// Each pickup flashes the glow and raises the pitch until the flash runs out.
		Assert.Contains("[image: Lithode glow]", screen);
		Assert.True(Tools.instance.lithodeAudioPlayer.pitch > 1);
		// Ten seconds on, the Soulstream is gone and the glow and pitch are back to normal.
		Host.Wait(10);
		Assert.Null(GameObject.Find("Soulstream"));
		Assert.DoesNotContain("[image: Lithode glow]", HostInput.Transcript);
		Assert.Equal(1, Tools.instance.lithodeAudioPlayer.pitch);
	}

	[Fact]
	public void APathFailsOnlyWhenItsGoalCannotBeReached() {
		Open();
		// Blocking (1,0) and (0,1) walls off the origin from the rest of the grid.
		Grid.PlaceItem(new IntVector2(1, 0), Grid.blockingType);
		Grid.PlaceItem(new IntVector2(0, 1), Grid.blockingType);
		Vector3 from = new Vector3(5, 0, 5);
		// Both an unreachable goal (the origin) and a blocked one, (1,0), fail.
		Assert.True(new NPCPath(from, Vector3.zero, 0).Failed);
		Assert.True(new NPCPath(from, new Vector3(1, 0, 0), 0).Failed);
		// A goal inside the start's own square gives a path that is finished at once, not a failed
		// one.
		NPCPath here = new NPCPath(from, new Vector3(5.2f, 0, 5), 0);
		Assert.False(here.Failed);
		Assert.True(here.Finished);
		// From (5,5) to (5,8) the path has three waypoints, starting at (5,6); Advance drops the
		// first.
		NPCPath path = new NPCPath(from, new Vector3(5, 0, 8), 0);
		Assert.Equal(3, path.Length);
		Assert.Equal(new Vector3(5, 0, 6), path.Current());
		path.Advance();
		Assert.Equal(2, path.Length);
	}

	// From (5,5) to the player's square (6,6) the path is (6,5), (6,6): skipping (6,5) turns the ghost diagonal.
	[Theory]
	[InlineData(0.1f, false)]
	[InlineData(1.05f, true)]
	public void WaypointsWithinWaypointDistanceAreSkippedAtOnce(float waypointDistance, bool diagonal) {
		Open();
		GhostStartStop ghost = Get<GhostStartStop>("Ghost");
		ghost.ghostMovement.chasesPlayer = true;
		ghost.ghostMovement.waypointDistance = waypointDistance;
		Host.Wait(3.1f);
		// The collider is switched off so the ghost can't catch the player during the check.
		ghost.ghostCollider.active = false;
		ghost.transform.position = new Vector3(5, 0, 5);
		Player.transform.position = new Vector3(6, 0, 6);
		Host.Frame();
		// Only the first frame is checked. At a waypointDistance of 1.05 the waypoint (6,5), 1
		// unit away, is skipped, and the ghost heads for (6,6) with its z rising. At 0.1 it heads
		// straight along x, and z stays 5.
		Assert.Equal(diagonal, ghost.transform.position.z > 5);
	}

	[Fact]
	public void AZombieThatCannotMoveIsStuckEachCheckAndWalksOnWithoutAPause() {
		Open();
		GameObject.Find("Ghost").active = false;
		GameObject.Find("Kranky").active = false;
		Zombie zombie = Get<Zombie>("Zombie");
		// At speed 0 the zombie can't move, so every stuck check finds it stuck.
		zombie.controller.speed = 0;
		// Only the zombie draws random numbers from here on: the new path it takes when stuck is the seed's.
		UnityEngine.Random.seed = 3;
		// About four seconds bring two stuck checks, each logging one line.
		Host.Wait(4.1f);
		Assert.Equal(2, Host.LogLines.Count(l => l == "log: Stuck!"));
		// With speed restored it moves on the very next frame, without pausing first.
		zombie.controller.speed = 1;
		Vector3 at = zombie.transform.position;
		Host.Frame();
		Assert.NotEqual(at, zombie.transform.position);
	}
}
