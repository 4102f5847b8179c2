/*
 * Checks the rules behind saved progress: how level records are parsed from secure prefs and
 * merged with later wins, how a time fraction maps to stars, how seconds are formatted, that
 * secure prefs survive a relaunch without keys or values in plain text, and how cube swipes are
 * bounded by its faces. Tests write state through GlobalVar, SecurePrefs or the selector manager,
 * then Restart and reopen a scene to read it back.
 */
using System;
using System.IO;
using GlobalEnums;
using UnityEngine;
using Xunit;

public class ProgressRulesTests : GameTest
{
	const enumDifficulty N = enumDifficulty.Normal;

	// Records missing from the prefs keep their defaults; the last level's win unlocks nothing past the end.
	[Fact]
	public void LevelRecordsParseSkipBadOnesBoundUnlockAndKeepBestStars()
	{
		Open("Home");
		// Records read as level;stars;unlocked: "3;2;True" gives level 3 two stars and "2;3;true"
		// level 2 three, lowercase accepted, while a non-numeric level or a flag like "maybe"
		// drops the record, leaving level 4 at -1 and locked.
		SecurePrefsX.SetStringArray("levelsNormal", "3;2;True", "x;1;True", "4;1;maybe", "2;3;true");
		var levels = GlobalVar.Instance.getLevels(N);
		Assert.Equal(32, levels.Count);
		Assert.Equal(new[] { 1, 2, 3, 4 }, levels.GetRange(0, 4).ConvertAll(l => l.levelNum));
		Assert.Equal(new[] { -1, 3, 2, -1 }, levels.GetRange(0, 4).ConvertAll(l => l.starCount));
		Assert.Equal(new[] { true, true, true, false }, levels.GetRange(0, 4).ConvertAll(l => l.unlocked));

		// Level 32 is the last, so its win with true adds no 33rd record; level 3's win unlocks
		// level 4, and level 2 keeps its best of 3 over 2.
		GlobalVar.Instance.setLevelStar(32, 2, true, N);
		GlobalVar.Instance.setLevelStar(3, 1, true, N);
		GlobalVar.Instance.setLevelStar(2, 2, false, N);
		GlobalVar.Instance.setLevelStar(1, 1, false, N);
		Restart();
		Open("Home");
		levels = GlobalVar.Instance.getLevels(N);
		Assert.Equal(32, levels.Count);
		Assert.Equal(new[] { 1, 3, 2, 2 }, new[] { levels[0].starCount, levels[1].starCount, levels[2].starCount, levels[31].starCount });
		Assert.True(levels[3].unlocked);
		// Unplayed levels at -1 are left out of the sum: 1 + 3 + 2 + 2 = 8.
		Assert.Equal(8, GlobalVar.Instance.getStarsCountDifficulty(N));
	}

	[Theory]
	[InlineData(0.67f, 3)]
	[InlineData(0.66f, 2)]
	[InlineData(0.33f, 1)]
	[InlineData(0f, 0)]
	public void StarThresholdsSplitTheTimeInThirds(float percent, int stars)
	{
		Open("Game", 0.1f);
		GameManager.Instance.starPercent = percent;
		Assert.Equal(stars, GameManager.Instance.getStarsLevel());
	}

	[Fact]
	public void FormatSecondsTruncatesToHundredths()
	{
		Assert.Equal("01:05.50", GlobalVar.FormatSeconds(65.5f, true));
		Assert.Equal("01:05", GlobalVar.FormatSeconds(65.5f, false));
		// 59.999 shows 00:59.99, so hundredths are cut rather than rounded up to 01:00.00; minutes
		// have no cap, so 6001 seconds reads 100:01.
		Assert.Equal("00:59.99", GlobalVar.FormatSeconds(59.999f, true));
		Assert.Equal("100:01", GlobalVar.FormatSeconds(6001f, false));
	}

	[Fact]
	public void SecurePrefsSurviveRestartAndAreNotStoredInPlainText()
	{
		SecurePrefs.SetString("playerNickname", "Alice Wonder");
		SecurePrefs.SetInt("bestScore", 1234);
		// "12a" cannot be read as an int, so GetInt returns the given default, here 7.
		SecurePrefs.SetString("notANumber", "12a");
		// Puts a value that is not a cipher under an encrypted key, so reading that key must fall
		// back to its default.
		PlayerPrefs.SetString(SecurePrefs.Encrypt("unreadable"), "not a cipher");
		PlayerPrefs.Save();
		Restart();
		Assert.Equal("Alice Wonder", SecurePrefs.GetString("playerNickname"));
		Assert.Equal(1234, SecurePrefs.GetInt("bestScore", 0));
		Assert.Equal(7, SecurePrefs.GetInt("notANumber", 7));
		Assert.Equal("none", SecurePrefs.GetString("missing", "none"));
		Assert.Equal("none", SecurePrefs.GetString("unreadable", "none"));
		// Reads the raw prefs file and checks that no key or value appears in it verbatim.
		string stored = File.ReadAllText(Path.Combine(Root, "data", "prefs.txt"));
		foreach (string plain in new[] { "playerNickname", "Alice Wonder", "bestScore", "notANumber" })
			Assert.DoesNotContain(plain, stored);
	}

	// 200 levels make 6 whole faces; a swipe moves 1, 2, 3 or (speed in screen widths) faces, never past either end.
	[Fact]
	public void CubeStartsOnLastUnlockedFaceAndClampsSwipesToItsFaces()
	{
		LongLevels(200);
		Open("Home");
		for (int i = 1; i < 40; i++) GlobalVar.Instance.setLevelStar(i, 1, true, N);
		Open("CubeLevelSelector");
		var m = LevelSelectorManager.Instance;
		// 200 levels fill six faces of 32, so the last index is 5; with level 40 unlocked the cube
		// starts on face 1 at 90 degrees.
		Assert.Equal(5, m.panelMaxIdx);
		Assert.Equal(90f, m.currentDestinationAngle);
		float w = Screen.width;
		var left = FingerGestures.SwipeDirection.Left;
		var right = FingerGestures.SwipeDirection.Right;
		// Angles are 90 degrees per face and stay within 0 to 450: a 7-width left swipe from 180
		// lands on 450, and 9-width right swipes from 450 land on 0.
		var moves = new[] { (right, 3 * w, 0f), (right, 3 * w, 0f), (left, 5 * w, 180f), (left, 7 * w, 450f),
			(left, 3 * w, 450f), (right, 9 * w, 0f), (left, 8 * w, 450f), (right, 9 * w, 0f) };
		foreach (var (d, v, angle) in moves)
		{
			Commands.Swipe(d, v);
			Assert.Equal(angle, m.currentDestinationAngle);
		}
		Commands.Wait(1.5f);
		// Once the turns finish the cube rests at 0, the face holding levels 1-32.
		Assert.Equal(0f, Find("CubeLevels").transform.localRotation.eulerAngles.y, 1);
		Assert.Equal("Level : 1-32", Find("PanelLevelsPack001/LblLevelTopTitle").GetComponent<UILabel>().text);
	}
}
