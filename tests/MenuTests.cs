/*
 * Drives the menu scenes through simulated clicks, keys, swipes and drags, then checks which roots
 * and panels are present, which textures and sprites buttons show, what saved progress holds and
 * what the host printed. The helpers find objects by path and reduce a button to the one name a
 * test compares. Win writes star records straight into GlobalVar for levels 1 up to a count,
 * before the screen under test opens. Each test opens a scene first, and Restart followed by Open
 * checks that saved state survives a relaunch.
 */
using System;
using System.IO;
using System.Linq;
using GlobalEnums;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Any object that Find returns counts as shown, so a panel counts as hidden only when Find
	/// yields null for it.
	/// </summary>
	static bool Shown(string name)
	{
		return Find(name) != null;
	}

	/// <summary>
	/// Waits a tenth of a second after each click so that panel switches or scene loads have run
	/// before the next assertion.
	/// </summary>
	void Tap(string name)
	{
		Commands.Click(name);
		Commands.Wait(0.1f);
	}

	static string Texture(string button)
	{
		return Find(button).GetComponent<HomeButtonBase>().btnUITexture.mainTexture.name;
	}

	static BtnLevelSelector Tile(int face, int level)
	{
		// The path is built from both numbers, e.g. face 2 and level 1 give
		// PanelLevelsPack002/btnLevel1.
		return Find("PanelLevelsPack00" + face + "/btnLevel" + level).GetComponent<BtnLevelSelector>();
	}

	static string Sprite(BtnLevelSelector b)
	{
		// Checks in a fixed order: an active lock image gives "lock", otherwise an active star
		// image gives its sprite, otherwise the background sprite, so a locked tile reads "lock"
		// whatever stars it holds.
		return b.imgLock.gameObject.activeSelf ? "lock" : b.imgStars.gameObject.activeSelf ? b.imgStars.spriteName : b.backGround.spriteName;
	}

	static void Win(int levels, int stars, enumDifficulty d = enumDifficulty.Normal)
	{
		// Always passes true as the third argument, e.g. Win(2, 3) gives levels 1 and 2 three
		// stars each, and the cube test then finds level 3 open but starless.
		for (int i = 1; i <= levels; i++) GlobalVar.Instance.setLevelStar(i, stars, true, d);
	}

	[Fact]
	public void HomePanelsOpenAndCloseAndOpenTheirAddresses()
	{
		Open("Home");
		Tap("Settings");
		Assert.True(Shown("PanelSettings") && !Shown("UIRootHome"));
		Tap("privacypolicy");
		// Opening a link only prints a url line to the captured output, which is what the check
		// reads.
		Assert.Contains("url: http://www.studio.example/privacypolicy/", Output());
		Tap("CloseSettings");
		// With settings closed, Escape on home opens the quit prompt and a second Escape cancels
		// it back to home.
		Commands.Key(KeyCode.Escape);
		Commands.Wait(0.1f);
		Assert.True(Shown("UIRootQuit") && !Shown("UIRootHome"));
		Commands.Key(KeyCode.Escape);
		Commands.Wait(0.1f);
		Assert.True(Shown("UIRootHome") && !Shown("UIRootQuit"));
		Tap("GameCenterServices");
		Assert.True(Shown("GameCenterSignIn"));
		Tap("BackHome");
		Tap("Newsletter");
		Tap("ShareButton");
		// Read once into text so both checks below see the same captured output.
		string text = Output();
		Assert.Contains("url: http://m.studio.example/redir.aspx?quid=nl&os=Android&source=puzzle", text);
		Assert.Contains("plugin: share I am playing Picture Layers: turn the layers until the picture comes together. Get it here: https://example.com/store/puzzle", text);
	}

	[Fact]
	public void SettingsSwitchesFlipAreSavedAndShowTheirTexture()
	{
		Open("Home");
		Tap("Settings");
		// Each switch starts ON and one tap turns it OFF; the texture name is the switch name plus
		// the state.
		foreach (string s in new[] { "SoundSwitch", "MusicSwitch", "GlowSwitch" })
		{
			Assert.Equal(s + "ON", Texture(s));
			Tap(s);
			Assert.Equal(s + "OFF", Texture(s));
		}
		var g = GlobalVar.Instance;
		Assert.False(g.soundActivated || g.musicActivated || g.useGlowEffect);
		Restart();
		Open("Home");
		Tap("Settings");
		// Fetched again after the relaunch so the check sees the reloaded settings and not the
		// object held from before.
		g = GlobalVar.Instance;
		Assert.False(g.soundActivated || g.musicActivated || g.useGlowEffect);
		Assert.Equal("MusicSwitchOFF", Texture("MusicSwitch"));
		Tap("SoundSwitch");
		Assert.True(GlobalVar.Instance.soundActivated);
		Assert.Equal("SoundSwitchON", Texture("SoundSwitch"));
	}

	[Fact]
	public void ResetProgressionYesClearsAndReopensScreenZeroNoKeeps()
	{
		Open("Home");
		Win(2, 3);
		Tap("Settings");
		Tap("ClearProgression");
		Assert.True(Shown("PanelConfirmResetGame") && !Shown("PanelSettings"));
		Tap("SettingsConfirmResetNO");
		Assert.True(Shown("PanelSettings"));
		// Win(2, 3) saved level 2 at three stars and two three-star levels, so the all-time total
		// is 2 × 3 = 6, and NO kept both.
		Assert.Equal(3, GlobalVar.Instance.getLevels(enumDifficulty.Normal)[1].starCount);
		Assert.Equal(6, GameCenterManager.Instance.getTotalStarsAllTime());
		Tap("ClearProgression");
		// Held so the next check can prove YES reloaded Home with a new manager instance rather
		// than only switching panels.
		var home = HomeManagerBase.Instance;
		Tap("SettingsConfirmResetYES");
		Assert.Equal("Home", Host.LoadedScene);
		Assert.True(HomeManagerBase.Instance != home && Shown("UIRootHome") && !Shown("UIRootSettings"));
		Restart();
		Open("Home");
		var levels = GlobalVar.Instance.getLevels(enumDifficulty.Normal);
		// After YES, level 1 is back at -1, the value a level keeps when no stars are saved, and
		// level 2 is locked again.
		Assert.Equal(-1, levels[0].starCount);
		Assert.False(levels[1].unlocked);
		Assert.Equal(0, GameCenterManager.Instance.getTotalStarsAllTime());
	}

	// 96 levels so that the cube has a second face to turn to.
	[Fact]
	public void CubeShowsSavedStarsSwitchesDifficultyTurnsAndOpensUnlockedLevels()
	{
		LongLevels(96);
		Open("Home");
		Win(2, 2);
		GlobalVar.Instance.setLevelStar(1, 3, false, enumDifficulty.Normal);
		Open("CubeLevelSelector");
		// Level 1 was set to 3 stars after Win(2, 2), so the tiles read three stars, two stars,
		// open but starless, and locked.
		Assert.Equal(new[] { "btnstar3", "btnstar2", "btnSquareFull", "lock" }, Enumerable.Range(1, 4).Select(i => Sprite(Tile(1, i))));

		// Easy has no saved wins, so only its first tile is open; tapping it also stores Easy as
		// the last difficulty.
		Tap("Easy");
		Assert.Equal("btnSquareFull", Find("Easy").GetComponent<DifficultyButton>().background.spriteName);
		Assert.Equal(new[] { "btnSquareFull", "lock" }, Enumerable.Range(1, 2).Select(i => Sprite(Tile(1, i))));
		Assert.Equal(enumDifficulty.Easy, GlobalVar.Instance.getLastDifficulty());
		Tap("Normal");

		// A left swipe turns the cube a quarter turn to face 2, which shows levels 33-64 and
		// enables only that face's tiles.
		Commands.Swipe(FingerGestures.SwipeDirection.Left, 100);
		Commands.Wait(1.5f);
		Assert.Equal(90f, Find("CubeLevels").transform.localRotation.eulerAngles.y, 1);
		Assert.Equal("Level : 33-64", Find("PanelLevelsPack002/LblLevelTopTitle").GetComponent<UILabel>().text);
		Assert.True(Tile(2, 1).GetComponent<BoxCollider>().enabled && !Tile(1, 1).GetComponent<BoxCollider>().enabled);
		Commands.Swipe(FingerGestures.SwipeDirection.Right, 100);
		Commands.Wait(1.5f);
		// A drag during a turn stops the cube where it is, and the next turn starts from there.
		Commands.Swipe(FingerGestures.SwipeDirection.Left, 100);
		Commands.Wait(0.3f);
		Commands.Drag(0, 0, 0);
		float stopped = Find("CubeLevels").transform.localRotation.eulerAngles.y;
		Commands.Swipe(FingerGestures.SwipeDirection.Right, 100);
		// Just after the new swipe the angle is at most 3 degrees below the stopped one, so the
		// turn began where the drag left it.
		Assert.InRange(Find("CubeLevels").transform.localRotation.eulerAngles.y, stopped - 3, stopped);
		Commands.Wait(1.5f);

		Tap("PanelLevelsPack001/btnLevel4");
		// Level 4 is locked, so tapping it leaves the scene unchanged.
		Assert.Equal("CubeLevelSelector", Host.LoadedScene);
		// Result dropped before the level 3 click, so the check below reads only text printed
		// after it.
		Output();
		Commands.Click("PanelLevelsPack001/btnLevel3");
		Commands.Wait(2f);
		Assert.Equal("Game", Host.LoadedScene);
		// The index is zero-based, so level 3 is index 2.
		Assert.Equal(2, GlobalVar.Instance.currentLoadedLevelIdx);
		Assert.Contains("Level : 3", Output());
	}

	// Level 40 unlocked: the second of three panels.
	[Fact]
	public void PageSelectorOpensOnLastUnlockedPanelAndPages()
	{
		LongLevels(96);
		Open("Home");
		// Winning levels 1 to 39 unlocks level 40, which sits on PanelLevels001, the second of
		// three panels.
		Win(39, 1);
		Open("LevelSelector");
		var m = HomeLevelSelectorManager.Instance;
		Assert.Equal("PanelLevels001", m.panelActual.name);
		Assert.False(Find("btnLevel40").GetComponent<BtnLevelSelector>().locked);
		Assert.True(Find("btnLevel41").GetComponent<BtnLevelSelector>().locked);
		Tap("NextLevels");
		Assert.Equal("PanelLevels002", m.panelActual.name);
		// PanelLevels002 is the last panel, so Next is hidden; two Previous taps reach the first
		// and hide Previous.
		Assert.False(Shown("NextLevels"));
		Tap("PreviousLevels");
		Tap("PreviousLevels");
		Assert.Equal("PanelLevels000", m.panelActual.name);
		Assert.NotNull(Find("btnLevel1"));
		Assert.False(Shown("PreviousLevels"));
	}
}

// A copy of the shipped Resources with a levels list of the given length, reusing the shipped one-picture entries.
