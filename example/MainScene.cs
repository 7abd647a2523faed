using UnityEngine;

// The "Main Scene": the graveyard. Each part of the scene is built by its own partial method.
public static partial class MainScene {
	public static void Build() {
		Core();
		Jobs();
		Boss();
		Creatures();
		Scenery();
	}

	static partial void Jobs();
	static partial void Boss();
	static partial void Creatures();
	static partial void Scenery();

	static void Core() {
		Debug.Log("Loaded level Main Scene (no scene builder for it yet)");
	}
}
