/*
 * Runs the game end to end through the GameTest base and Commands. Each test starts a level with
 * Play, then clicks named buttons, drags, holds or presses keys and waits. It then asserts on
 * label text, on whether named objects exist, on manager singletons' state and on the text
 * returned by Output. Where output is checked, Output is called once before the action and that
 * result is dropped, so only the later result is asserted.
 */
using System;
using System.IO;
using System.Linq;
using GlobalEnums;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
	static string Text(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}

	static void AssertCongratulated()
	{
		Assert.Equal("Awesome !", Text("lblCongrats"));
		// The time must be under ten seconds: "Time : 00:04.27" matches, while "Time : 00:12.00"
		// fails because the tens digit of the seconds must be 0.
		Assert.Matches(@"^Time : 00:0\d\.\d\d$", Text("lblTime"));
		foreach (string star in new[] { "star1", "star2", "star3" })
			Assert.NotNull(Find(star));
	}

	// A second Pause opens no second menu; a level loaded while paused removes the menu (and unpauses).
	static void PauseTwiceThen(Action loadLevel)
	{
		Commands.Click("Pause");
		Commands.Click("Pause");
		// The menu is counted by the name that Instantiate gives a copy, so exactly one copy must
		// exist after two clicks.
		Assert.Equal(1, Host.Objects.Count(o => o.name == "UIPause(Clone)"));
		loadLevel();
		Commands.Wait(4);
		Assert.Null(Find("UIPause(Clone)"));
	}

	[Fact]
	public void TutorialLevelIsSolvedByDraggingAndWon()
	{
		Play(0);
		Assert.Null(Find("Hint"));
		Output();
		Commands.Drag(10, 0, 3);
		Commands.Wait(4);
		AssertCongratulated();
		string text = Output();
		// Both submissions carry 3, the same number as the star count checked for the first level
		// below.
		Assert.Matches(@"plugin: submitScore \S+\.LeaderBoardNormal2 3", text);
		Assert.Matches(@"plugin: submitScore \S+\.LeaderBoardStarsCount2 3", text);
		// After Restart and opening Home, the first level must still hold three stars, the second
		// must be unlocked and the third still locked.
		Restart();
		Open("Home", 0.1f);
		var levels = GlobalVar.Instance.getLevels(enumDifficulty.Normal);
		Assert.Equal(3, levels[0].starCount);
		Assert.True(levels[1].unlocked);
		Assert.False(levels[2].unlocked);
	}

	// Level 8 tiles levels 7, 6, 5, 4 bottom-left, bottom-right, top-left, top-right.
	[Fact]
	public void FourImageLevelTilesThePicturesOfTheFourLevelsBefore()
	{
		string res = CopyResources();
		string[] names = { "rocket", "boat", "house", "tree" };
		// Each SVG is one flat square filled with rgb(51(i+1), 204−51i, 40): i = 0 gives (51, 204,
		// 40), which is red 0.2 and green 0.8, and i = 3 gives red 0.8 and green 0.2.
		for (int i = 0; i < 4; i++)
			File.WriteAllText(Path.Combine(res, "SVGFiles", names[i] + ".svg"), string.Format("<svg xmlns=\"http://www.w3.org/2000/svg\" "
				+ "width=\"512\" height=\"512\" viewBox=\"0 0 512 512\"><rect width=\"512\" height=\"512\" fill=\"rgb({0},{1},40)\"/></svg>", 51 * (i + 1), 204 - 51 * i));
		Play(7, enumDifficulty.Normal, 0.2f);
		Color start = GameObject.Find("Managers").GetComponent<Invoke>().ColorStart;
		var tex = (Texture2D)PlaneManager3.Instance.mat.mainTexture;
		Assert.Equal(512, tex.width);
		Color[] pixels = tex.GetPixels();
		for (int i = 0; i < 4; i++)
		{
			// Samples the centre of each 256-pixel quadrant: i = 0 reads row 128, column 128; i =
			// 1 row 128, column 384; i = 2 row 384, column 128; i = 3 row 384, column 384.
			Color c = pixels[(i / 2 * 256 + 128) * 512 + i % 2 * 256 + 128];
			// Expected values are the SVG fill scaled by ColorStart, to two decimals: for i = 1,
			// red is 0.4 × start.r and green is 0.6 × start.g.
			Assert.Equal(0.2f * (i + 1) * start.r, c.r, 2);
			Assert.Equal((0.8f - 0.2f * i) * start.g, c.g, 2);
		}
	}

	[Fact]
	public void PauseFreezesPictureAndTimerAndResumes()
	{
		Play(3);
		Commands.Click("Pause");
		Assert.True(GameManager.Instance.isPaused);
		float time = GameManager.Instance.currentTime;
		Quaternion turn = MoveManager.Instance.target.localRotation;
		// While paused, neither dragging nor holding the right arrow may advance the timer or turn
		// the picture.
		Commands.Drag(10, 5, 0.5f);
		Commands.Hold(KeyCode.RightArrow, 0.5f);
		Assert.Equal(time, GameManager.Instance.currentTime);
		Assert.Equal(turn, MoveManager.Instance.target.localRotation);
		Commands.Click("Resume");
		Assert.False(GameManager.Instance.isPaused);
		Assert.Null(Find("UIPause(Clone)"));
		Commands.Drag(10, 5, 0.5f);
		Assert.True(GameManager.Instance.currentTime > time);
		Assert.NotEqual(turn, MoveManager.Instance.target.localRotation);
		// Escape toggles the pause: the first press pauses, and the second resumes and removes the
		// menu.
		Commands.Key(KeyCode.Escape);
		Assert.True(GameManager.Instance.isPaused);
		Commands.Key(KeyCode.Escape);
		Assert.False(GameManager.Instance.isPaused);
		Assert.Null(Find("UIPause(Clone)"));
		PauseTwiceThen(GameManager.Instance.NextLevel);
		Assert.False(GameManager.Instance.isPaused);
		Assert.True(GlobalVar.Instance.gameIsReady);
	}

	[Fact]
	public void PictureTurnsWithSmoothMotionOff()
	{
		Play(3);
		MoveManager.Instance.smoothMotion = false;
		Quaternion turn = MoveManager.Instance.target.localRotation, turn2 = MoveManager.Instance.target2.localRotation;
		Commands.Drag(10, 5, 0.5f);
		Assert.NotEqual(turn, MoveManager.Instance.target.localRotation);
		Assert.NotEqual(turn2, MoveManager.Instance.target2.localRotation);
	}

	[Fact]
	public void HintIsOfferedOncePerDayThenCountdownShows()
	{
		Play(3);
		Commands.Click("Hint");
		Assert.NotNull(Find("PanelAskHint"));
		Commands.Click("UseHintYes");
		Assert.NotNull(Find("imgHand"));
		Assert.Null(Find("Hint"));
		Assert.Null(Find("UIRootHint"));
		Play(4);
		// The hint used at level index 3 must stay recorded after Play(4).
		Assert.True(HintManager.Instance.isAlreadyGivenHint(3));
		Commands.Click("Hint");
		Assert.Null(Find("PanelAskHint"));
		Assert.NotNull(Find("PanelNoMoreHint"));
		// The hint was taken moments earlier, so the countdown must read 23 hours and 59 minutes,
		// with any seconds.
		Assert.Matches(@"^Next : 23:59:\d\d$", Text("lblNextHint"));
	}

	[Fact]
	public void UnlimitedHintsRequestGoesToBillingAndGrantsNothing()
	{
		Play(3);
		Commands.Click("Hint");
		Output();
		Commands.Click("GetUnlimitedHints");
		Commands.Wait(1);
		string text = Output();
		Assert.Matches(@"billing: purchase \S+\.unlimitedhints", text);
		// The index 3 given to Play appears as 0004 in the tracked event.
		Assert.Contains("plugin: track AskBuy/AllSolutions/lvl/0004", text);
		// Asking to buy grants nothing: BoughtAllHints stays false, and once the daily hint is
		// used no further hint is allowed.
		Assert.False(LevelsManager.Instance.BoughtAllHints);
		Commands.Click("UseHintYes");
		Assert.False(HintManager.Instance.CanGetHint());
	}

	[Fact]
	public void SquareGameLevelRunsToCongratulations()
	{
		Play(0, enumDifficulty.Hard, screen: "SquareGame");
		// At Hard the move speed must be 2/6, about 0.333, to three decimals.
		Assert.Equal(2f / 6, SquareMoveManager.Instance.moveSpeed, 3);
		Assert.NotNull(Find("imgHand"));
		Commands.Click("Pause");
		Assert.NotNull(Find("UIPause(Clone)"));
		Commands.Key(KeyCode.Escape);
		Assert.Null(Find("UIPause(Clone)"));
		Commands.Click("Pause");
		Commands.Click("Resume");
		Assert.Null(Find("UIPause(Clone)"));
		PauseTwiceThen(SquareGameManager.Instance.loadOrRestartLevel);
		Commands.Drag(30, 0, 3);
		Commands.Wait(4);
		Assert.True(SquareGameManager.Instance.finished);
		AssertCongratulated();
		Commands.Click("GoodJobNext");
		Assert.Equal(1, GlobalVar.Instance.currentLoadedLevelIdx);
		Assert.False(SquareGameManager.Instance.finished);
		Play(3, screen: "SquareGame");
		Commands.Click("Hint");
		Commands.Click("UseHintYes");
		Assert.NotNull(Find("imgHand"));
		Assert.Null(Find("Hint"));
		// Any "error:" line, the prefix that Debug.LogError writes, in the collected output fails
		// the test.
		Assert.DoesNotContain("error:", Output());
	}
}
