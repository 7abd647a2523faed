using System;
using System.IO;
using UnityEngine;

// Builds the game's scenes as the editor would have saved them: objects, components and inspector fields,
// with blank placeholders for missing art. Application.LoadLevel comes here through Host.LevelBuilder.
public static class Scenes {
	// Points the game at a data folder (profiles, saves, leaderboards, prefs) and opens the title scene.
	public static void Start(string dataFolder) {
		Host.Reset();
		MainScene.resurrection = false;
		Directory.CreateDirectory(dataFolder);
		Host.SetPaths(System.IO.Path.Combine(AppContext.BaseDirectory, "data"), System.IO.Path.GetFullPath(dataFolder));
		Host.LevelBuilder = Build;
		Host.LoadLevel("Loader");
	}

	public static bool Build(string level) {
		switch (level) {
			case "Loader":
				LoaderScene.Build();
				return true;
			case "OpeningCutscene":
				return CutsceneScene.Build();
			case "Main Scene":
				MainScene.Build();
				return true;
			default:
				return false;
		}
	}

	public static T Add<T>(string name) where T : Component {
		return new GameObject(name).AddComponent<T>();
	}

	public static Texture2D Blank(string name) {
		return new Texture2D(4, 4) { name = name };
	}

	public static GUISkin Skin(params string[] styles) {
		GUISkin skin = new GUISkin { name = "GraveyardGUI", font = new Font { name = "Skin font" } };
		GUIStyle[] custom = new GUIStyle[styles.Length];
		for (int i = 0; i < styles.Length; i++) {
			custom[i] = new GUIStyle { name = styles[i] };
		}
		skin.customStyles = custom;
		return skin;
	}

	public static GUIText Text(string name, string text) {
		GUIText t = Add<GUIText>(name);
		t.text = text;
		return t;
	}
}
