using System;
using System.Linq;
using GlobalEnums;
using UnityEngine;
using Xunit;

public class BoardRulesTests : GameTest
{
	static Quaternion Turn(float x, float y)
	{
		return new Quaternion(x, y, 0, (float)Math.Sqrt(1 - x * x - y * y));
	}

	// The settled picture's first layer is set near solved: both quaternion parts must be within the bound.
	[Theory]
	[InlineData(enumDifficulty.Easy, 0.0045f)]
	[InlineData(enumDifficulty.Normal, 0.003f)]
	[InlineData(enumDifficulty.Hard, 0.0015f)]
	public void WinToleranceFollowsDifficulty(enumDifficulty difficulty, float bound)
	{
		Play(3, difficulty);
		Transform layer = MoveManager.Instance.target;
		foreach (Quaternion off in new[] { Turn(bound * 1.1f, 0), Turn(0, -bound * 1.1f), Turn(-bound * 1.1f, 0), Turn(0, bound * 1.1f) })
		{
			layer.localRotation = off;
			Commands.Wait(0.1f);
			Assert.False(GameManager.Instance.finished);
		}
		layer.localRotation = Turn(bound * 0.9f, -bound * 0.9f);
		Commands.Wait(0.1f);
		Assert.True(GameManager.Instance.finished);
	}

	// Tile counts per layer, then the layers of the first tiles of the four 5x5 quarters (@@0, @@5, @@50, @@55).
	[Theory]
	[InlineData(3, enumDifficulty.Easy, "100 0 0 0 0 0", "1 1 1 1")]
	[InlineData(3, enumDifficulty.Normal, "50 50 0 0 0 0", "1 2 1 2")]
	[InlineData(3, enumDifficulty.Hard, "17 17 17 17 16 16", "1 6 3 2")]
	[InlineData(7, enumDifficulty.Easy, "100 0 0 0 0 0", "1 1 1 1")]
	[InlineData(7, enumDifficulty.Normal, "50 50 0 0 0 0", "1 1 2 2")]
	[InlineData(7, enumDifficulty.Hard, "25 25 25 25 0 0", "1 3 2 4")]
	public void TilesSplitOverLayers(int idx, enumDifficulty difficulty, string counts, string quarters)
	{
		Play(idx, difficulty, 0.2f);
		var p = PlaneManager3.Instance;
		GameObject[] layers = { p.container, p.container2, p.container3, p.container4, p.container5, p.container6 };
		Assert.Equal(counts, string.Join(" ", layers.Select(l => l.transform.Cast<Transform>().Count())));
		Assert.Equal(quarters, string.Join(" ", new[] { 0, 5, 50, 55 }.Select(
			i => Array.IndexOf(layers, p.planes[i].transform.parent.gameObject) + 1)));
	}

	// More than 24 hours since the last hint gives a free one; just under shows the countdown; a level
	// already hinted is offered again for free, leaving the last hint date as it was.
	[Fact]
	public void FreeHintComesAfterTwentyFourHours()
	{
		SecurePrefs.SetString("lastHintDate", DateTime.Now.AddDays(-1).ToString("o"));
		Play(3);
		Commands.Click("Hint");
		Assert.NotNull(Find("PanelAskHint"));

		string last = DateTime.Now.AddDays(-1).AddMinutes(1).ToString("o");
		SecurePrefs.SetString("lastHintDate", last);
		SecurePrefs.SetString("givenHint", "4");
		Play(3);
		Commands.Click("Hint");
		Assert.Null(Find("PanelAskHint"));
		Assert.Matches(@"^Next : 00:0[01]:\d\d$", Find("lblNextHint").GetComponent<UILabel>().text);

		Play(4);
		Commands.Click("Hint");
		Assert.NotNull(Find("PanelAskHint"));
		Commands.Click("UseHintYes");
		Assert.NotNull(Find("imgHand"));
		Assert.Equal(last, SecurePrefs.GetString("lastHintDate", ""));
	}

	// Pausing stops the listed scripts and the playing win particles; the pause menu and the other scripts
	// keep running, and a script that had stopped itself stays stopped on resume.
	[Fact]
	public void PauseStopsOnlyTheListedComponents()
	{
		Play(0);
		Commands.Click("Pause");
		Assert.False(GameManager.Instance.enabled);
		Assert.False(MoveManager.Instance.enabled);
		Assert.True(HintManager.Instance.enabled);
		Assert.True(GameManager.Instance.tutoHand.enabled);
		Assert.True(GameManager.Instance.pauseController.enabled);
		Assert.True(Find("UIPause(Clone)").GetComponent<UIRootPause>().enabled);
		Commands.Click("Resume");
		Assert.True(GameManager.Instance.enabled);
		Assert.True(MoveManager.Instance.enabled);

		Commands.Drag(10, 0, 3);
		GameObject tile = PlaneManager3.Instance.planes[0];
		var fall = tile.GetComponent<PieceFallDown>();
		Assert.True(fall.enabled);
		GameManager.Instance.PauseGame();
		Commands.Wait(Commands.Step);
		Vector3 at = tile.transform.position;
		Commands.Wait(0.5f);
		Assert.False(fall.enabled);
		Assert.Equal(at, tile.transform.position);
		GameManager.Instance.ResumeGame();
		Commands.Wait(4);
		Assert.False(fall.enabled);
		var particles = Find("particles(Clone)").GetComponent<ParticleSystem>();
		Assert.True(particles.isPlaying);

		GameManager.Instance.PauseGame();
		Commands.Wait(Commands.Step);
		Assert.False(particles.isPlaying);
		GameManager.Instance.ResumeGame();
		Commands.Wait(Commands.Step);
		Assert.True(particles.isPlaying);
		Assert.False(fall.enabled);
	}
}
