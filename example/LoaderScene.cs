using System.IO;
using UnityEngine;

// The title scene: splash, start button and the title menu.
public static class LoaderScene {
	public static void Build() {
		Scenes.Add<Camera>("Main Camera").tag = "MainCamera";
		Translations.AddLocalization();
		Scenes.Add<OptionsStrings>("OptionsStrings");
		Scenes.Add<StockStrings>("StockStrings");

		TitleMenu menu = Scenes.Add<TitleMenu>("TitleMenu");
		menu.graveyardGUI = Scenes.Skin("Header", "header", "lineSelector", "DeleteButton", "DataWell", "leaderboardStyle",
			"HorizontalRuleLeft", "HorizontalRuleCenter", "HorizontalRuleRight");
		menu.startButtonStyle = new GUIStyle { name = "startButton" };
		menu.creditStyle = new GUIStyle { name = "credits" };
		// Reads credits.txt from Application.dataPath while the scene is built. File.ReadAllText
		// throws if the file is not there, and then the build stops at this line.
		menu.credits = new TextAsset(File.ReadAllText(System.IO.Path.Combine(Application.dataPath, "credits.txt"))) { name = "credits" };
		menu.pleaseWaitGraphic = Scenes.Blank("Please wait");
		// The menu starts closed, with nothing of it open.
		menu.mode = MenuMode.Closed;

		GUITexture black = Scenes.Add<GUITexture>("Black Screen");
		// The black screen starts half transparent, and its fader has one entry, which fades it to
		// alpha 0.
		black.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		FadeAlpha fader = black.gameObject.AddComponent<FadeAlpha>();
		fader.alphaTimes = new FadeAlpha.AlphaTime[] { new FadeAlpha.AlphaTime { alpha = 0f } };

		GUIText copyright = Scenes.Text("Copyright", "Graveyard");
		copyright.gameObject.AddComponent<LocalizeGUIText>();
		copyright.material.color = new Color(1f, 1f, 1f, 0f);
		FadeAlphaText copyrightFade = copyright.gameObject.AddComponent<FadeAlphaText>();
		copyrightFade.alphaTimes = new FadeAlphaText.AlphaTime[] { new FadeAlphaText.AlphaTime { alpha = 1f, startTime = 1f, endTime = 4f } };

		EmitParticlesMouseOver start = Scenes.Add<EmitParticlesMouseOver>("Start Button");
		start.emitter = start.gameObject.AddComponent<ParticleEmitter>();
		// The button emits 40 while the mouse is over it and 10 otherwise. A click also fires the
		// Click Burst emitter.
		start.mouseOverEmission = 40f;
		start.mouseOffEmission = 10f;
		start.clickEmitters = new ParticleEmitter[] { Scenes.Add<ParticleEmitter>("Click Burst") };
		start.menu = menu;

		SplashParade splash = Scenes.Add<SplashParade>("SplashParade");
		splash.splashGUITex = new GUITexture[] { Scenes.Add<GUITexture>("Splash 0"), Scenes.Add<GUITexture>("Splash 1") };
		splash.blackScreenFader = fader;
		splash.copyright = copyrightFade;
		splash.startButton = start;
	}
}
