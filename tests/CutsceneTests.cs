using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CutsceneTests {
	const string FirstLine = "For forty years Mr Jones kept the graveyard.";

	static Cutscene2D Open() {
		Scenes.Start(TestData.NewFolder());
		Host.LoadLevel("OpeningCutscene");
		Host.Frame();
		return (Cutscene2D)GameObject.Find("Cutscene").GetComponent(typeof(Cutscene2D));
	}

	// Runs frames until the game time reaches t.
	static void Until(float t) {
		Host.Wait(t - Time.time);
	}

	[Fact]
	public void FramesFadeInTurnWithMrJonesAndTheItemsThenMainSceneLoads() {
		Cutscene2D cutscene = Open();
		OpeningCutsceneCoroutines co = (OpeningCutsceneCoroutines)cutscene.coroutines;
		Until(0.5f);
		Assert.True(cutscene.playing);
		Assert.True(co.audioSource.isPlaying);
		Assert.Equal("Frame gates", cutscene.curFrame.texture.name);
		Assert.InRange(cutscene.curFrame.color.a, 0.1f, 0.4f);
		Until(3f);
		Assert.Contains(FirstLine, HostInput.Transcript);
		Assert.Equal(0.5f, cutscene.curFrame.color.a);

		// Frame 2 (6 to 12 s) changes Mr Jones's face and pops the items in, one a second.
		List<string> faces = new List<string>();
		while (Time.time < 12f) {
			Host.Frame();
			string face = co.mrJonesFaceHolder.texture == null ? null : co.mrJonesFaceHolder.texture.name;
			if (face != null && !faces.Contains(face)) {
				faces.Add(face);
			}
			if (Time.time > 7.5f && Time.time < 8f) {
				Assert.True(co.items[0].enabled && !co.items[2].enabled);
			}
			if (Time.time > 9.5f && Time.time < 10f) {
				Assert.All(co.items, item => Assert.True(item.enabled));
			}
		}
		Assert.Equal(new[] { "Mr Jones happy", "Mr Jones tired", "Mr Jones sad", "Mr Jones in tears" }, faces);
		Until(13f);
		Assert.Equal("Frame graveyard", cutscene.curFrame.texture.name);
		Assert.All(co.items, item => Assert.False(item.enabled));
		Assert.Contains("Now it needs a new keeper.", HostInput.Transcript);

		// The narration (17 s) ends with its subtitles; the frames end at 18 s, then the 4 s fade and 1 s wait.
		Until(17.5f);
		Assert.Single(HostInput.Transcript);
		Until(22.5f);
		Assert.Equal("OpeningCutscene", Application.loadedLevelName);
		Until(23.5f);
		Assert.Equal("Main Scene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void EscapeOrTheSkipButtonStopsTheNarrationAndLoadsMainScene(bool button) {
		Cutscene2D cutscene = Open();
		Until(3f);
		AudioSource narration = GameObject.Find("Subbed audio").audio;
		Assert.True(narration.isPlaying);
		if (button) {
			HostInput.Click("Skip");
		}
		else {
			HostInput.Key("Escape");
		}
		Host.Frames(3);
		Assert.True(cutscene.skipping);
		Assert.False(narration.isPlaying);
		Assert.DoesNotContain(FirstLine, HostInput.Transcript);
		// The shown frame fades out from full (colour alpha 0.5), not from half.
		Assert.InRange(cutscene.curFrame.color.a, 0.4f, 0.5f);
		Host.Wait(1f);
		Assert.Equal("Main Scene", Application.loadedLevelName);
	}

	// Wherever the skip falls in a frame (fading in, shown, fading out, Mr Jones's frame), one fade time is left.
	[Theory]
	[InlineData(0.5f)]
	[InlineData(3f)]
	[InlineData(5.5f)]
	[InlineData(8f)]
	public void ASkipMidFrameLeavesOneFadeTime(float at) {
		Open();
		Until(at);
		HostInput.Key("Escape");
		Host.Wait(0.9f);
		Assert.Equal("OpeningCutscene", Application.loadedLevelName);
		Host.Wait(0.2f);
		Assert.Equal("Main Scene", Application.loadedLevelName);
	}
}
