using UnityEngine;

// The "OpeningCutscene" scene.
public static class CutsceneScene {
	public static bool Build() {
		return false;
	}
}
