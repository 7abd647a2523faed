using UnityEngine;
using Xunit;

public class TitleStartTests {
	[Fact]
	public void SplashFadesThenAClickOnTheStartButtonOpensProfileNaming() {
		Scenes.Start(TestData.NewFolder());
		Host.Frame();
		Assert.Empty(HostInput.Transcript);

		// Clicks before the unskippable time (the fade's start, 1 s with no splash images) do nothing.
		HostInput.ClickAt(500, 400);
		Host.Frames(3);
		Assert.Empty(HostInput.Transcript);

		Host.Wait(4f);
		Assert.Equal(0f, GameObject.Find("Black Screen").guiTexture.color.a);
		HostInput.ClickAt(500, 400);
		Host.Frames(3);
		Assert.Contains("Enter a Profile name", HostInput.Transcript);
		Assert.Null(GameObject.Find("Start Button"));
	}
}
