// Host side: registers the screens (scenes) in build order with their builders, and opens one.
using System;
using UnityEngine;

public static class Screens
{
	static void Add(string name, Action build)
	{
		Host.RegisterScene(name, () =>
		{
			SceneKit.Begin();
			try { build(); }
			finally { SceneKit.End(); }
		});
	}

	public static void Register()
	{
		Add("Loading", MenuScreens.Loading);
		Add("Home", MenuScreens.Home);
		Add("CubeLevelSelector", MenuScreens.CubeLevelSelector);
		Add("Game", GameScreens.Game);
		Add("SquareGame", GameScreens.SquareGame);
		Add("LevelSelector", MenuScreens.LevelSelector);
	}

	// Opens a screen by name or build index.
	public static void Open(string nameOrIndex)
	{
		int i;
		if (int.TryParse(nameOrIndex, out i)) Application.LoadLevel(i);
		else Application.LoadLevel(nameOrIndex);
	}
}
