using System;
using System.IO;
using UnityEngine;

// Builds the game's scenes as the editor would have saved them: objects, components and inspector fields,
// with blank placeholders for missing art. Application.LoadLevel comes here through Host.LevelBuilder.
public static class Scenes {
	// Points the game at a data folder (profiles, saves, leaderboards, prefs) and opens the title scene.
	public static void Start(string dataFolder) {
		Host.Reset();
		Directory.CreateDirectory(dataFolder);
		Host.SetPaths(System.IO.Path.Combine(AppContext.BaseDirectory, "data"), System.IO.Path.GetFullPath(dataFolder));
		Host.LevelBuilder = Build;
		Host.LoadLevel("Loader");
	}

	public static bool Build(string level) {
		switch (level) {
			case "Loader":
				Loader();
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

	static GUIText Text(string name, string text) {
		GUIText t = Add<GUIText>(name);
		t.text = text;
		return t;
	}

	static void Loader() {
		Add<Camera>("Main Camera").tag = "MainCamera";
		Localization localization = Add<Localization>("Localization");
		localization.translations = new TextAsset[0];
		Add<OptionsStrings>("OptionsStrings");
		Add<StockStrings>("StockStrings");

		TitleMenu menu = Add<TitleMenu>("TitleMenu");
		menu.graveyardGUI = Skin("Header", "header", "lineSelector", "DeleteButton", "DataWell", "leaderboardStyle",
			"HorizontalRuleLeft", "HorizontalRuleCenter", "HorizontalRuleRight");
		menu.startButtonStyle = new GUIStyle { name = "startButton" };
		menu.creditStyle = new GUIStyle { name = "credits" };
		menu.credits = new TextAsset(File.ReadAllText(System.IO.Path.Combine(Application.dataPath, "credits.txt"))) { name = "credits" };
		menu.pleaseWaitGraphic = Blank("Please wait");
		menu.mode = MenuMode.Closed;

		GUITexture black = Add<GUITexture>("Black Screen");
		black.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		FadeAlpha fader = black.gameObject.AddComponent<FadeAlpha>();
		fader.alphaTimes = new FadeAlpha.AlphaTime[] { new FadeAlpha.AlphaTime { alpha = 0f } };

		GUIText copyright = Text("Copyright", "Graveyard");
		copyright.material.color = new Color(1f, 1f, 1f, 0f);
		FadeAlphaText copyrightFade = copyright.gameObject.AddComponent<FadeAlphaText>();
		copyrightFade.alphaTimes = new FadeAlphaText.AlphaTime[] { new FadeAlphaText.AlphaTime { alpha = 1f, startTime = 1f, endTime = 4f } };

		EmitParticlesMouseOver start = Add<EmitParticlesMouseOver>("Start Button");
		start.emitter = start.gameObject.AddComponent<ParticleEmitter>();
		start.mouseOverEmission = 40f;
		start.mouseOffEmission = 10f;
		start.clickEmitters = new ParticleEmitter[] { Add<ParticleEmitter>("Click Burst") };
		start.menu = menu;

		SplashParade splash = Add<SplashParade>("SplashParade");
		splash.splashGUITex = new GUITexture[] { Add<GUITexture>("Splash 0"), Add<GUITexture>("Splash 1") };
		splash.blackScreenFader = fader;
		splash.copyright = copyrightFade;
		splash.startButton = start;
	}
}
