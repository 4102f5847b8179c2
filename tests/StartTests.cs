/*
 * Checks that the loading scene moves on to Home within two seconds and prints its music, sign-in
 * and tracking lines.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LoadingOpensHomeWithMusicSignInAndTracking()
	{
		Open("Loading", 2f);
		Assert.Equal("Home", UnityEngine.Host.LoadedScene);
		string text = Output();
		Assert.Contains("audio: homeBGM", text);
		Assert.Contains("plugin: sign in", text);
		Assert.Contains("plugin: track Home/Start", text);
	}
}
