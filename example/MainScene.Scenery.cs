using UnityEngine;

// The scenery part of the main scene: the tree prefab, the east fence and the west gate
// (level updaters), a mist plane, the screen flash and the firework prefab.
public static partial class MainScene {
	static partial void Scenery() {
		// The Tree item's prefab (Grid.PlaceItem puts one on each tree square): the stump is the tree's root, so the
		// square's SquareItem is the stump's and a felled tree leaves it collectible; the trunk is its child.
		SquareItemType treeType = itemTypes.Find(t => t.fullName == "Tree");
		GameObject stump = new GameObject("Tree");
		stump.AddComponent<MeshRenderer>();
		stump.AddComponent<SquareItem>().type = treeType;
		TreeEffect tree = stump.AddComponent<TreeEffect>();
		tree.treeStump = stump;
		tree.treeTrunk = Child("Trunk", stump.transform, Vector3.zero);
		tree.treeTrunk.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { new Material { name = "Leaves" }, new Material { name = "Bark" } };
		tree.treeTrunk.AddComponent<Rigidbody>().isKinematic = true;
		tree.fadingLeavesMaterial = new Material { name = "Fading leaves" };
		tree.fadingLeavesQueue = 3001;
		tree.trunkTransparentMaterials = new Material[] { new Material { name = "Clear leaves" }, new Material { name = "Clear bark" } };
		tree.fallingSound = Clip("Tree falls");
		Host.MakePrefab(stump);
		treeType.prefab = stump;

		// The east fence takes a new look at each level and is gone at level 3, freeing its column.
		Fence fence = Scenes.Add<Fence>("East Fence");
		fence.transform.position = new Vector3(18, 0, 9);
		fence.levelToHide = 3;
		fence.levelFences = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			fence.levelFences[i] = Child("East Fence " + i, fence.transform, fence.transform.position);
			fence.levelFences[i].AddComponent<MeshRenderer>();
		}
		fence.unpassableArea = new Rect(18, 0, 1, 19);
		fence.emitter = fence.gameObject.AddComponent<ParticleEmitter>();
		levelUpdaters.Add(fence);

		// The west gate is closed, blocking its squares, until level 1.
		LevelChangingStructure gate = Scenes.Add<LevelChangingStructure>("West Gate");
		gate.transform.position = new Vector3(0, 0, 9.5f);
		gate.levelToChange = 1;
		gate.swapUnpassableAtChange = true;
		gate.unpassableArea = new Rect(0, 9, 1, 2);
		gate.startingObject = Child("Closed Gate", gate.transform, gate.transform.position);
		gate.changedObject = Child("Open Gate", gate.transform, gate.transform.position);
		gate.emitter = gate.gameObject.AddComponent<ParticleEmitter>();
		levelUpdaters.Add(gate);

		MeshRenderer mist = Scenes.Add<MeshRenderer>("Mist Plane");
		mist.transform.position = new Vector3(9.5f, 0.5f, 9.5f);
		mist.sharedMaterial = new Material { name = "Mist" };
		SineRendererColor swell = mist.gameObject.AddComponent<SineRendererColor>();
		swell.colorName = "_TintColor";
		swell.colorA = new Color(0.5f, 0.5f, 0.5f, 0.1f);
		swell.colorB = new Color(0.5f, 0.5f, 0.5f, 0.3f);
		swell.frequency = 0.5f;
		mist.gameObject.AddComponent<FluxEmissiveColor>().rendererWhoseMaterialShallFlux = mist;

		ScreenFlash flash = Scenes.Add<ScreenFlash>("Flash Plane");
		flash.flashingPlane = flash.gameObject.AddComponent<GUITexture>();
		flash.flashingPlane.texture = Scenes.Blank("White");
		flash.flashingPlane.color = Color.clear;

		GameObject firework = Host.Prefab("Firework");
		firework.AddComponent<GUIAnimation>().frames = new Texture[] { Scenes.Blank("Firework 0"), Scenes.Blank("Firework 1"), Scenes.Blank("Firework 2") };
		firework.AddComponent<Fireworks>();
		setup.firework = firework;
	}
}
