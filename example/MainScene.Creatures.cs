/*
 * Places the graveyard's creatures in the main scene. There are three: a zombie with a trigger
 * that detects funeralgoers, a ghost that starts still, and Kranky, who walks, looks about and
 * digs. It then hangs the lithode collector on the player. Walker gives each walker a position, a
 * MoveController and a CharacterController. Clips puts looping clips on an Animation. The idle,
 * walk and run clips are shared between the zombie and Kranky. The soulstream is added only on the
 * one build after the cutscene has set resurrection.
 */
using UnityEngine;

// The graveyard's creatures: a zombie, a ghost, Kranky, and the lithode stream that flies to the player's collector.
public static partial class MainScene {
	// Jojo resurrects as a new graveyard opens after the opening cutscene: only then does the soulstream come.
	public static bool resurrection;

	/// <summary>
	/// Needs player set before it runs, since the collector is parented to the player's transform
	/// and stored on it.
	/// </summary>
	static partial void Creatures() {
		AnimationClip idle = new AnimationClip("idle", 1), walk = new AnimationClip("walk", 1), run = new AnimationClip("run", 1);

		Zombie zombie = Walker<Zombie>("Zombie", new Vector3(3, 0, 12), 1);
		// Reads back the MoveController that Walker added, so the blend and the zombie share one
		// controller.
		zombie.controller = zombie.GetComponent<MoveController>();
		MoveIdleBlend blend = zombie.gameObject.AddComponent<MoveIdleBlend>();
		blend.idle = idle;
		blend.walk = walk;
		blend.characterAnimation = Clips(zombie.gameObject, idle, walk);
		blend.controller = zombie.controller;
		// The detector is a child at the zombie's own position: a trigger box 2 units on each
		// side.
		Collider near = Child("Zombie Detector", zombie.transform, zombie.transform.position).AddComponent<Collider>();
		near.isTrigger = true;
		near.size = new Vector3(2, 2, 2);
		near.gameObject.AddComponent<FuneralgoerDetector>();

		GhostStartStop ghost = Scenes.Add<GhostStartStop>("Ghost");
		ghost.transform.position = new Vector3(2, 0, 2);
		ghost.ghostRenderer = ghost.gameObject.AddComponent<MeshRenderer>();
		ghost.ghostRenderer.material = new Material { name = "Ghost", color = new Color(0.7f, 0.9f, 1f) };
		// The ghost is not made with Walker, so it gets a MoveController at speed 1.5 but no
		// CharacterController.
		ghost.gameObject.AddComponent<MoveController>().speed = 1.5f;
		ghost.ghostMovement = ghost.gameObject.AddComponent<GhostMovement>();
		ghost.ghostMovement.controller = ghost.GetComponent<MoveController>();
		// The ghost starts still: its movement is off and, below, its contact trigger is inactive.
		ghost.ghostMovement.enabled = false;
		ghost.gameObject.AddComponent<GhostBell>().clip = Clip("Ghost bell");
		ghost.ghostCollider = Child("Ghost Contact", ghost.transform, ghost.transform.position);
		ghost.ghostCollider.AddComponent<Collider>().isTrigger = true;
		ghost.ghostCollider.AddComponent<GhostContact>().ghost = ghost.ghostMovement;
		ghost.ghostCollider.active = false;

		// Kranky walks at 1.5, which is the walkSpeed of his movement mode below.
		Kranky kranky = Walker<Kranky>("Kranky", new Vector3(15, 0, 4), 1.5f);
		kranky.controller = kranky.GetComponent<MoveController>();
		CharacterAnimation animation = kranky.gameObject.AddComponent<CharacterAnimation>();
		animation.controller = kranky.controller;
		animation.setsInterfaceState = false;
		kranky.digAnimation = new AnimationClip("dig", 2);
		animation.anims = Clips(kranky.gameObject, idle, walk, run, kranky.digAnimation);
		// Kranky idles below speed 0.1, walks at 1.5 and runs at 4.
		animation.movementModes = new MovementMode[] { new MovementMode { name = "Kranky", idleClip = idle, walkClip = walk, runClip = run, walkSpeed = 1.5f, runSpeed = 4, idleThreshold = 0.1f } };
		animation.specialAnimations = new AnimationBehaviour[] { new AnimationBehaviour { clip = kranky.digAnimation } };
		kranky.characterAnimation = animation;
		// The neck bone sits 1.5 units above Kranky's feet. Head turns are limited to 90 degrees
		// and a 5-unit distance, at 90 degrees per second.
		kranky.neckBone = Child("Neck", kranky.transform, kranky.transform.position + Vector3.up * 1.5f).transform;
		kranky.maxLookAngle = 90;
		kranky.maxLookDistance = 5;
		kranky.headTurnRate = 90;
		kranky.lithodeShard = Host.Prefab("Lithode Shard").transform;
		kranky.dirtParticles = Child("Dirt", kranky.transform, kranky.transform.position).AddComponent<ParticleEmitter>();
		// The dig has three dirt times, each 0.5.
		kranky.emitDirtTimes = new float[] { 0.5f, 0.5f, 0.5f };
		kranky.digChance = 0.3f;

		// The cast is needed because Player declares a static transform that hides the instance
		// one. Through Component, the player object's own Transform is reached.
		Transform body = ((Component)player).transform;
		GameObject collector = Child("Lithode Collector", body, body.position + Vector3.up * 2);
		collector.AddComponent<ParticleEmitter>();
		LithodeCollectorEffect effect = collector.AddComponent<LithodeCollectorEffect>();
		effect.lithodeCaps = Child("Lithode Caps", collector.transform, collector.transform.position).AddComponent<MeshRenderer>();
		effect.lithodeCrystal = Child("Lithode Crystal", collector.transform, collector.transform.position).AddComponent<MeshRenderer>();
		effect.lithodeCaps.enabled = effect.lithodeCrystal.enabled = false;
		effect.soundEffect = Clip("Lithode collected");
		// Player.Awake reads collector for lithodeCollector and falls back to the player's
		// transform when it is unset.
		player.collector = collector.transform;
		if (!resurrection) {
			return;
		}
		// Cleared so that building the main scene again, without a new cutscene, adds no second
		// soulstream.
		resurrection = false;
		Soulstream stream = Scenes.Add<Soulstream>("Soulstream");
		stream.transform.position = new Vector3(9, 0, 13);
		stream.length = 2;
		ParticleEmitter lithodes = Child("Lithode Stream", stream.transform, stream.transform.position).AddComponent<ParticleEmitter>();
		LithodeParticleAttractor attractor = lithodes.gameObject.AddComponent<LithodeParticleAttractor>();
		// Lithodes are drawn toward screen point (100, 60) at speed 4.
		attractor.screenPointOfLithodeStorage = new Vector3(100, 60, 0);
		attractor.speed = 4;
		stream.emitters = new ParticleEmitter[] { lithodes };
		// The stand-in emits nothing by itself: the stream's five lithodes are emitted as the scene starts.
		lithodes.Emit(5);
	}

	/// <summary>
	/// Adds T on a new object at the given point, with a MoveController at the given speed and a
	/// CharacterController.
	/// </summary>
	static T Walker<T>(string name, Vector3 at, float speed) where T : Component {
		T walker = Scenes.Add<T>(name);
		walker.transform.position = at;
		walker.gameObject.AddComponent<MoveController>().speed = speed;
		walker.gameObject.AddComponent<CharacterController>();
		return walker;
	}

	/// <summary>
	/// Adds an Animation that loops by default and registers each clip under its own name.
	/// </summary>
	static Animation Clips(GameObject go, params AnimationClip[] clips) {
		Animation anims = go.AddComponent<Animation>();
		anims.wrapMode = WrapMode.Loop;
		foreach (AnimationClip clip in clips) {
			anims.AddClip(clip, clip.name);
		}
		return anims;
	}
}
