/*
 * Tests the game's visual effect components and checks their results in numbers. Particle
 * components attract, animate, confine and let emitters die out, and fireworks burst in turn.
 * Other components fade textures, text and lights, and flash the screen. The main scene's fence,
 * gate, trees and headstone fences react to level-ups and the mouse. Meshes are combined per
 * material, and simple movers rotate, dolly, face the camera and destroy objects. Level installs a
 * LevelBuilder that runs the given action while the "Effects" level loads. Components built inside
 * the load get their Awake as in a scene. The tests capture their variables in the lambda, and
 * those are filled in only once the load runs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests {
	// A fresh level holding what `build` makes; Awake runs once it is built, as in a scene.
	static void Level(Action build) {
		Scenes.Start(TestData.NewFolder());
		Host.LevelBuilder = name => { build(); return true; };
		Host.LoadLevel("Effects");
	}

	static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component {
		GameObject go = new GameObject(name);
		// A new GameObject already has a Transform, so Add<Transform> returns that one instead of
		// adding a second; other components are added.
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		c.transform.position = new Vector3(x, y, z);
		return c;
	}

	static GameObject Child(string name, Component parent, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		// Only z is offset, so each child sits further along its parent's local z axis.
		go.transform.localPosition = new Vector3(0, 0, z);
		return go;
	}

	static T[] InChildren<T>(Component c) where T : Component {
		// Passing true includes inactive children, so a disabled object's renderer is still found.
		return Array.ConvertAll(c.GetComponentsInChildren(typeof(T), true), x => (T)x);
	}

	[Fact]
	public void ParticlesAreAttractedAnimatedKeptInTheirVolumeAndFireworksBurstInTurn() {
		ParticleAttractor attractor = null;
		SineParticleAnimator sine = null;
		ParticleVolumeAnimator volume = null;
		DestroyParticleEmitter dying = null;
		Level(() => {
			attractor = Add<ParticleAttractor>("Attractor");
			// The target sits at x = 1.
			attractor.target = Add<Transform>("Target", 1);
			// One particle starts at the origin and one at x = 0.95, just 0.05 from the target.
			attractor.particleEmitter.particles = new[] { new Particle { energy = 1 }, new Particle { position = new Vector3(0.95f, 0, 0), energy = 1 } };
			sine = Add<SineParticleAnimator>("Sine");
			sine.scale = new Vector2(1, 2);
			// A scale of (1, 2) makes the y swing twice the x one, so the first frame moves the
			// particle to (0.02, 0.04).
			sine.offset = new Vector2(Mathf.PI / 2, Mathf.PI / 2);
			sine.particleEmitter.Emit(1);
			volume = Add<ParticleVolumeAnimator>("Volume", 10);
			volume.size = new Vector3(2, 2, 2);
			volume.particleCount = 50;
			volume.initialVelocity = new Vector3(5, 0, 0);
			dying = Add<DestroyParticleEmitter>("Dying");
			// The dying emitter drops a particle of emission each second from its maxEmission of
			// 3; after a second minEmission reads 2.
			dying.dropParticleEvery = 1;
			dying.gameObject.AddComponent<ParticleEmitter>().maxEmission = 3;
			// The Smoke child is checked at the end: once the emitter dies it is detached from it.
			Child("Smoke", dying);
		});
		Host.Frame();
		// The particle within killDistance goes; the other moves speed * deltaTime toward the target.
		Assert.Equal(0.02f, attractor.particleEmitter.particles.Single().position.x, 4);
		Assert.True(new Vector3(0.02f, 0.04f, 0) == sine.particleEmitter.particles[0].position);
		Host.Wait(1f);
		// Within a second the remaining particle has reached the target and been removed.
		Assert.Empty(attractor.particleEmitter.particles);
		Assert.Equal(2f, dying.particleEmitter.minEmission);
		// Particles move at 5 units a second and wrap round the 2-unit box.
		Bounds box = new Bounds(volume.transform.position, new Vector3(2.01f, 2.01f, 2.01f));
		Assert.All(volume.particleEmitter.particles, p => Assert.True(box.Contains(p.position)));
		// SetParticleCount raises the count from 50 to 60, and the count holds at 60 after two
		// seconds.
		volume.SetParticleCount(60);
		Host.Wait(2f);
		Assert.Equal(60, volume.particleEmitter.particleCount);
		// Three seconds in, the dying emitter has stopped and left its Smoke child unparented.
		Assert.False(dying.particleEmitter.emit);
		Assert.Null(GameObject.Find("Smoke").transform.parent);

		GraveStink stink = Scenes.Add<GraveStink>("Stink");
		// A happiness of 0.25 gives a minimum emission of 15.
		stink.StinkFromHappiness(0.25f);
		Assert.Equal(15f, stink.particleEmitter.minEmission);

		// Each firework is hidden until its random delay (up to 2.4 s) ends, then shows its frames (2 s each) once.
		GameObject prefab = Host.Prefab("Firework");
		Texture[] frames = { Scenes.Blank("Burst 0"), Scenes.Blank("Burst 1") };
		GUIAnimation animation = prefab.AddComponent<GUIAnimation>();
		animation.frames = frames;
		// Half a frame a second shows each of the two frames for 2 s, 4 s in all.
		animation.framesPerSecond = 0.5f;
		prefab.AddComponent<Fireworks>();
		Fireworks.firework = prefab;
		Fireworks.sound = new AudioClip("Bang", 1f);
		// Three fireworks are spawned, and all of them start hidden.
		Fireworks.CreateShow(3);
		GUITexture[] shows = Host.SceneObjects.Where(go => go.name == "Firework(Clone)").Select(go => go.guiTexture).ToArray();
		Assert.Equal(3, shows.Count(f => !f.enabled));
		// By 2.5 s every delay, at most 2.4 s, has ended and each firework shows one of its
		// frames.
		Host.Wait(2.5f);
		Assert.All(shows, f => Assert.True(f.enabled && frames.Contains(f.texture)));
		// By 7 s even the latest firework, done by 2.4 + 4 = 6.4 s, has hidden again.
		Host.Wait(4.5f);
		Assert.All(shows, f => Assert.False(f.enabled));
	}

	[Fact]
	public void FadesReachTheirTargetsAndFlashesFadeOut() {
		GUITexture texture = null;
		GUIText text = null, saved = null;
		Light light = null;
		SineRendererColor sine = null;
		Renderer flux = null;
		Level(() => {
			texture = Scenes.Add<GUITexture>("Black");
			// The black texture fades to alpha 0 between 0.5 s and 1.5 s.
			texture.gameObject.AddComponent<FadeAlpha>().alphaTimes = new[] { new FadeAlpha.AlphaTime { alpha = 0, startTime = 0.5f, endTime = 1.5f } };
			text = Scenes.Text("Title", "Graveyard");
			text.gameObject.AddComponent<FadeAlphaText>().alphaTimes = new[] { new FadeAlphaText.AlphaTime { alpha = 0.5f, endTime = 1f } };
			light = Scenes.Add<Light>("Lamp");
			// The lamp fades over 0.99 s and is black by the 2 s check.
			light.gameObject.AddComponent<FadeLight>().length = 0.99f;
			saved = Scenes.Text("Saved", "Saved");
			saved.font = new Font();
			// A font is given first because the assertions read its material's alpha.
			saved.gameObject.AddComponent<FadableGUIText>();
			Scenes.Add<ScreenFlash>("Flash").flashingPlane = Scenes.Add<GUITexture>("Flash Plane");
			sine = Scenes.Add<SineRendererColor>("Fog");
			sine.colorName = "_TintColor";
			sine.colorB = Color.white;
			sine.renderer.sharedMaterial = new Material();
			flux = Scenes.Add<MeshRenderer>("Glow");
			flux.sharedMaterial = new Material();
			flux.gameObject.AddComponent<FluxEmissiveColor>().rendererWhoseMaterialShallFlux = flux;
		});
		// FadeOut3 is started before the waits; after 3.1 s in all the Saved text is inactive, and
		// TurnOn brings it back at full alpha.
		saved.GetComponent<FadableGUIText>().FadeOut3();
		Host.Wait(1f);
		// At 1 s, halfway through its 0.5 to 1.5 s fade, the texture's alpha reads 0.25; by 2 s it
		// has reached 0.
		Assert.Equal(0.25f, texture.color.a, 2);
		// The tint's red follows sin(time) / 2 + 0.5, so it stays between 0 and 1 as time runs.
		Assert.Equal(Mathf.Sin(Time.time) / 2 + 0.5f, sine.renderer.material.GetColor("_TintColor").r, 4);
		// Emission runs from green toward blue, green and blue always adding to 1.4.
		Color emission = flux.material.GetColor("_Emission");
		Assert.Equal(1.4f, emission.g + emission.b, 4);
		Assert.True(emission.g < emission.b);
		Host.Wait(1f);
		Assert.Equal(0f, texture.color.a);
		// The title's fade ended at 1 s, so by 2 s its alpha holds 0.5.
		Assert.Equal(0.5f, text.material.color.a);
		Assert.True(Color.black == light.color);
		Host.Wait(1.1f);
		Assert.False(saved.gameObject.active);
		saved.GetComponent<FadableGUIText>().TurnOn();
		Assert.Equal(1f, saved.font.material.color.a);

		// A flash holds half alpha for the first half of its time, then fades to nothing.
		GUITexture plane = ScreenFlash.instance.flashingPlane;
		// For a 1 s flash the plane holds 0.5 at 0.4 s and is clear by 1.1 s.
		ScreenFlash.Flash(1f);
		Host.Wait(0.4f);
		Assert.Equal(0.5f, plane.color.a);
		Host.Wait(0.7f);
		Assert.Equal(0f, plane.color.a);
	}

	[Fact]
	public void TheMainScenesFenceGateAndTreesFollowTheLevelAndTheMouseAndHeadstoneFencesRise() {
		TestData.OpenNewGraveyard(false);
		// The scene has a single Fence level updater, whose pieces are shown one at a time as the
		// level rises.
		GameObject[] pieces = ((Fence)LevelUpdater.levelUpdaters.Single(u => u is Fence)).levelFences;
		// Reads a square's type name, such as Blocked or Normal.
		Func<int, int, string> square = (x, y) => Grid.GetSquare(new IntVector2(x, y)).type.fullName;
		Func<bool[]> shown = () => Array.ConvertAll(pieces, p => p.active);

		// Level 0: the first fence piece shows and its column is blocked; the closed gate blocks its squares.
		Assert.Equal(new[] { true, false, false }, shown());
		// (18,0) and (18,18) lie on the fence's column and (0,9) is at the gate.
		Assert.Equal(new[] { "Blocked", "Blocked", "Blocked" }, new[] { square(18, 0), square(18, 18), square(0, 9) });
		// A level-up shows the bought piece only; the gate opens and frees its squares.
		LevelUpdater.UpdateAllWithEffects(1);
		Assert.Equal(new[] { false, true, false }, shown());
		// Updating with effects makes the newly shown piece, East Fence, emit 80 particles.
		Assert.Equal(80, GameObject.Find("East Fence").particleEmitter.particleCount);
		Assert.True(GameObject.Find("Open Gate") && !GameObject.Find("Closed Gate"));
		Assert.Equal("Normal", square(0, 9));
		// At levelToHide every piece is gone and the column is free.
		LevelUpdater.UpdateAllInstant(3);
		Assert.Equal(new[] { false, false, false }, shown());
		Assert.Equal(new[] { "Normal", "Normal", "Normal" }, new[] { square(18, 0), square(18, 18), square(0, 9) });

		// The leaves of the tree under the mouse fade to maxFade, and come back when the mouse leaves.
		TreeEffect tree = Grid.GetSquare(new IntVector2(9, 8)).item.GetComponent<TreeEffect>();
		Renderer trunk = tree.treeTrunk.renderer;
		// The mouse is moved to the screen point computed from the tree's square (9,8).
		HostInput.MoveMouse(208 + 32 * 9, 688 - 32 * 8);
		Host.Frame();
		// The material is swapped in OnWillRenderObject, so the test sends that message by hand
		// after each frame.
		tree.SendMessage("OnWillRenderObject");
		Assert.Equal("Fading leaves", trunk.sharedMaterial.name);
		Assert.Equal(0.1f, trunk.sharedMaterial.color.a, 4);
		// While the fade lasts the same copy of the fading material is kept.
		Material faded = trunk.sharedMaterial;
		tree.SendMessage("OnWillRenderObject");
		Assert.Same(faded, trunk.sharedMaterial);
		HostInput.MoveMouse(0, 0);
		Host.Frame();
		tree.SendMessage("OnWillRenderObject");
		Assert.Equal("Leaves", trunk.sharedMaterial.name);

		// Felled, the trunk is pushed the player's way, fades (3 s, then 2 s) and goes; the stump stays, collectible.
		tree.StartCoroutine(tree.DoFall(false));
		Assert.True(Player.moveController.Direction * tree.fallForce == trunk.GetComponent<Rigidbody>().velocity);
		Host.Wait(4f);
		// At 4 s, one second into the 2 s fade that follows the 3 s one, the second material's
		// alpha is about 0.5.
		Assert.Equal(0.5f, trunk.sharedMaterials[1].color.a, 1);
		Host.Wait(1.2f);
		Assert.True(Grid.GetSquare(new IntVector2(9, 8)).item.collectible);
		// By 5.2 s the trunk and the tree component are both destroyed, while the square's stump
		// is collectible.
		Assert.False(trunk || tree);

		// A headstone fence is hidden until attached, then rises from heightOffset to the ground.
		SpecialHeadstoneFence special = Scenes.Add<SpecialHeadstoneFence>("Special");
		special.heightOffset = -1;
		// Rising from -1 at 2 units a second takes 0.5 s, so by 0.6 s the fence stands at 0.
		special.raiseSpeed = 2;
		special.fence = Child("Special fence", special);
		special.fence.AddComponent<MeshRenderer>();
		Host.Frame();
		Assert.False(special.fence.renderer.enabled);
		// Attaching shows the fence and starts its rise; detaching hides it again.
		special.SendMessage("AttachToGrave", true);
		Assert.True(special.fence.renderer.enabled);
		Host.Wait(0.6f);
		Assert.Equal(0f, special.fence.transform.localPosition.y);
		special.SendMessage("AttachToGrave", false);
		Assert.False(special.fence.renderer.enabled);
	}

	[Fact]
	public void MeshesCombinePerMaterialAndTransformsMoveAsTold() {
		CombineChildren wall = null;
		Material stone = new Material(), moss = new Material();
		Renderer hidden = null;
		DollyZoom dolly = null;
		Level(() => {
			wall = Add<CombineChildren>("Wall", 1);
			// Four vertices, with triangle (0,1,2) in submesh 0 and (1,3,2) in submesh 1.
			Mesh block = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.one }, subMeshCount = 2 };
			block.SetTriangles(new[] { 0, 1, 2 }, 0);
			block.SetTriangles(new[] { 1, 3, 2 }, 1);
			for (int i = 0; i < 3; i++) {
				GameObject part = Child("Part", wall, i);
				part.AddComponent<MeshFilter>().sharedMesh = block;
				// Parts 0 and 1 have only the stone material, so only their first submesh draws;
				// part 2 adds moss for the second.
				part.AddComponent<MeshRenderer>().sharedMaterials = i < 2 ? new[] { stone } : new[] { stone, moss };
			}
			hidden = Scenes.Add<MeshRenderer>("Hidden");
			GameObject inner = Child("Inner", hidden);
			inner.AddComponent<MeshRenderer>();
			inner.active = false;
			hidden.gameObject.AddComponent<RecursiveHide>();
			Add<Camera>("Main Camera", 0, 0, 10).tag = "MainCamera";
			Scenes.Add<FaceCamera>("Sign");
			Scenes.Add<RotateObject>("Crystal").rotationRate = 90;
			dolly = Scenes.Add<DollyZoom>("Cutscene Camera");
			dolly.dollyToThisPoint = Add<Transform>("Dolly End", 0, 0, 4);
			dolly.dollyToThisPoint.rotation = Quaternion.Euler(0, 90, 0);
			dolly.dollyOverSeconds = 1;
			dolly.zoomToThisAngle = 30;
			dolly.zoomOverSeconds = 2;
			Scenes.Add<ResizeOnStart>("Backdrop");
			Scenes.Add<DestroyAfterTime>("Spark").lifeTime = 0.4f;
		});
		Host.Frame();
		// Two materials: a child mesh for each, in the wall's own space; the parts stop drawing.
		Func<Material, Mesh> combined = m => InChildren<MeshFilter>(wall).Single(f => f.name == "Combined mesh" && f.renderer.sharedMaterial == m).mesh;
		// Each part brings 4 vertices, so stone's triangles are (0,1,2) offset by 0, 4 and 8.
		// Moss's mesh holds only part 2's vertices, so its one triangle keeps 1, 3, 2.
		Assert.Equal(new[] { 0, 1, 2, 4, 5, 6, 8, 9, 10 }, combined(stone).triangles);
		Assert.Equal(new[] { 1, 3, 2 }, combined(moss).triangles);
		// Vertex 8 is part 2's origin, 2 units along z from the wall, given in the wall's own
		// space.
		Assert.True(new Vector3(0, 0, 2) == combined(stone).vertices[8]);
		Assert.All(InChildren<MeshFilter>(wall), f => Assert.Equal(f.name == "Combined mesh", f.renderer.enabled));

		hidden.GetComponent<RecursiveHide>().Hide();
		Assert.DoesNotContain(InChildren<Renderer>(hidden), r => r.enabled);

		// The sign faces the camera at (0,0,10) from the origin, so its forward is +z.
		Assert.True(Vector3.forward == GameObject.Find("Sign").transform.forward);
		// ResizeOnStart gives the backdrop a 1024 by 768 inset centred on the origin.
		Assert.Equal(new Rect(-512, -384, 1024, 768), GameObject.Find("Backdrop").guiTexture.pixelInset);
		// By 0.48 s the 0.4 s Spark is gone, and the 1 s dolly is halfway to (0,0,4).
		Host.Wait(0.48f);
		Assert.Null(GameObject.Find("Spark"));
		Assert.True(new Vector3(0, 0, 2) == dolly.transform.position);
		Host.Wait(0.5f);
		// After about a second, 90 degrees a second has turned the crystal 90 degrees, and the
		// dolly has reached its end point. The field of view reads 45, halfway through the 2 s
		// zoom to 30.
		Assert.Equal(90f, GameObject.Find("Crystal").transform.eulerAngles.y, 2);
		Assert.True(dolly.transform.position == dolly.dollyToThisPoint.position && dolly.transform.rotation == dolly.dollyToThisPoint.rotation);
		Assert.Equal(45f, dolly.camera.fieldOfView, 3);
	}
}
