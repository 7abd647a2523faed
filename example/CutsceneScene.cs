/*
 * Builds the opening cutscene scene out of objects made through Scenes and wires them into one
 * Cutscene2D. The cutscene gets three frames, a subtitled narration, a fade, a skip button, and
 * "Main Scene" as the level to load at its end. A coroutines object holds Mr Jones's four faces,
 * three items and their sound. The second frame names "MrJonesGettingSadder" as its coroutine, and
 * cutscene.coroutines points at that object. The flag set first, MainScene.resurrection, is what
 * the main scene's creature setup later checks.
 */
using UnityEngine;

// The "OpeningCutscene" scene: three frames of story with Mr Jones in the middle one, narrated and subtitled.
public static class CutsceneScene {
	public static bool Build() {
		// Set before the main scene is built: MainScene.Creatures adds the soulstream only while
		// this is true and then clears it, so each cutscene leads to one soulstream.
		MainScene.resurrection = true;
		Scenes.Add<Camera>("Main Camera").tag = "MainCamera";
		Translations.AddLocalization();

		OpeningCutsceneCoroutines co = Scenes.Add<OpeningCutsceneCoroutines>("Cutscene Coroutines");
		co.mrJonesFaceHolder = Hidden("Mr Jones");
		// The faces run from happy to in tears, so their order in the array is their order of use.
		co.mrJonesFaces = new Texture2D[] { Scenes.Blank("Mr Jones happy"), Scenes.Blank("Mr Jones tired"), Scenes.Blank("Mr Jones sad"), Scenes.Blank("Mr Jones in tears") };
		co.items = new GUITexture[] { Hidden("Bills"), Hidden("Broken shovel"), Hidden("Empty cash box") };
		// The items start switched off as well as transparent, so raising their alpha alone does
		// not show them.
		foreach (GUITexture item in co.items) {
			item.enabled = false;
		}
		// There is one pop-in time per item, so this array must stay as long as items (three).
		co.itemPopInTime = new float[] { 1f, 1f, 1f };
		co.audioSource = co.gameObject.AddComponent<AudioSource>();
		co.audioSource.clip = new AudioClip("Cutscene sounds", 6f);

		SubbedAudioClip narration = Scenes.Add<SubbedAudioClip>("Narration");
		narration.clip = new AudioClip("Narration", 17f);
		narration.subtitles = new string[] { "For forty years Mr Jones kept the graveyard.", "But the years were hard on him, and on the graveyard.", "Now it needs a new keeper." };
		// These are start seconds, one per subtitle line, within the 17-second narration: 0.5, 6.5
		// and 12.5.
		narration.times = new float[] { 0.5f, 6.5f, 12.5f };

		Cutscene2D cutscene = Scenes.Add<Cutscene2D>("Cutscene");
		cutscene.frames = new Frame[] {
			new Frame { backgroundImage = Scenes.Blank("Frame gates"), startZoom = 1f, endZoom = 1.1f },
			new Frame { backgroundImage = Scenes.Blank("Frame office"), startZoom = 1f, endZoom = 1f, startCoroutine = true, coroutine = "MrJonesGettingSadder" },
			new Frame { backgroundImage = Scenes.Blank("Frame graveyard"), startPositionOffset = new Vector3(-0.05f, 0f, 0f), startZoom = 1.1f, endZoom = 1.1f }
		};
		// The frame texture and the four items are all made by Hidden, so they start fully
		// transparent.
		cutscene.curFrame = Hidden("Current Frame");
		cutscene.blackness = Scenes.Add<GUITexture>("Blackness");
		cutscene.blackness.color = Color.black;
		cutscene.loading = Scenes.Add<GUITexture>("Loading");
		cutscene.loading.texture = Scenes.Blank("Loading");
		cutscene.loading.enabled = false;
		cutscene.coroutines = co;
		cutscene.normalScale = 1f;
		cutscene.normalPosition = new Vector3(0.5f, 0.5f, 1f);
		Animation ending = Scenes.Add<Animation>("Ending");
		ending.clip = new AnimationClip("Ending", 4f);
		cutscene.anims = new Animation[] { ending };
		cutscene.secsAfterFade = 1f;
		cutscene.playAtStart = true;
		cutscene.levelToLoadAtEnd = "Main Scene";
		cutscene.subbedAudioClip = narration;
		cutscene.graveyardSkin = Scenes.Skin();
		cutscene.graveyardSkin.button.fixedHeight = 40f;
		cutscene.skipString = "Skip";
		cutscene.skippable = true;
		// Every path returns true.
		return true;
	}

	/// <summary>
	/// Makes a mid-grey GUITexture with alpha 0, so it draws nothing until something raises its
	/// alpha.
	/// </summary>
	static GUITexture Hidden(string name) {
		GUITexture t = Scenes.Add<GUITexture>(name);
		t.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		return t;
	}
}
