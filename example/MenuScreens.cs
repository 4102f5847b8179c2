// Host side: builders of the menu screens (Loading, Home, CubeLevelSelector, LevelSelector). Each makes
// only the objects and components that the screen's scripts use, with the fields they read set.
using System;
using System.Collections.Generic;
using UnityEngine;
using GlobalEnums;
using static SceneKit;

/// <summary>
/// Every public builder calls Shared() first, then makes its screen and stores each made object or
/// component straight into the field of the manager script that reads it; the private helpers
/// return what they make so that the builders can do that storing.
/// </summary>
public static class MenuScreens
{
	public static void Loading()
	{
		Shared();
		Add<LoadingManager>("LoadingManager");
	}

	static GameObject Root(string name, bool on)
	{
		// on picks Go or Off; either way the object gets a UIRoot, which Home reads back with
		// GetComponent<UIRoot>() to fill the UIRoot fields of HomeManagerBase.
		var go = on ? Go(name) : Off(name);
		go.AddComponent<UIRoot>();
		return go;
	}

	static UIPanel Panel(string name, GameObject parent, bool on)
	{
		return (on ? Go(name, parent) : Off(name, parent)).AddComponent<UIPanel>();
	}

	static GameObject[] Buttons(GameObject parent, params enumHomeButtonType[] types)
	{
		// The result keeps the order of types, so callers pick buttons by position: in Home, b[1]
		// is the Settings button because Settings is the second type passed.
		var r = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++) r[i] = HomeButton(types[i], parent).gameObject;
		return r;
	}

	public static void Home()
	{
		Shared();
		var logo = Go("LogoMain");
		var c = new GameObject[6];
		// i = 0 is named container and later ones container + (i + 1), so i = 3 gives container4;
		// the same six objects go to both PlaneManager3 and HomeManagerBase, so the two scripts
		// share them.
		for (int i = 0; i < 6; i++) c[i] = Go(i == 0 ? "container" : "container" + (i + 1), logo);

		var managers = Go("Managers");
		var svg = managers.AddComponent<Invoke>();
		svg.SVGFile = (TextAsset)Resources.Load("SVGFiles/logo", typeof(TextAsset));
		var home = managers.AddComponent<HomeManagerBase>();

		var planes = Add<PlaneManager3>("PlaneManager3");
		planes.transform.position = new Vector3(0, 0, -10);
		planes.mat = new Material { name = "matLogo" };
		planes.container = c[0]; planes.container2 = c[1]; planes.container3 = c[2];
		planes.container4 = c[3]; planes.container5 = c[4]; planes.container6 = c[5];
		home.LogoMain = logo;
		home.container1 = c[0]; home.container2 = c[1]; home.container3 = c[2];
		home.container4 = c[3]; home.container5 = c[4]; home.container6 = c[5];

		var r = Root("UIRootHome", true);
		home.UIRootHome = r.GetComponent<UIRoot>();
		var b = Buttons(r, enumHomeButtonType.Play, enumHomeButtonType.Settings, enumHomeButtonType.ShareButton,
			enumHomeButtonType.MMUSIANews, enumHomeButtonType.Newsletter, enumHomeButtonType.GameCenter,
			enumHomeButtonType.GameCenterServices, enumHomeButtonType.Facebook, enumHomeButtonType.MoreGames);
		// Only b[1] to b[7] are stored; the Play button (b[0]) and MoreGames (b[8]) are built but
		// get no field, and GameCenterServices goes to homeButtonGooglePlayServices.
		home.homeButtonSettings = b[1]; home.homeButtonShare = b[2]; home.homeButtonNews = b[3];
		home.homeButtonNewsletter = b[4]; home.homeButtonGameCenter = b[5];
		home.homeButtonGooglePlayServices = b[6]; home.homeButtonFacebook = b[7];

		r = Root("UIRootQuit", false);
		home.UIRootQuit = r.GetComponent<UIRoot>();
		Label("lblQuit", r, "Quit?");
		Buttons(r, enumHomeButtonType.QuitYes, enumHomeButtonType.QuitNo);

		r = Root("UIRootSettings", false);
		home.UIRootSettings = r.GetComponent<UIRoot>();
		// Both panels sit under the settings root, the settings panel made with on true and the
		// reset confirmation with on false; each holds its own buttons.
		home.PanelSettings = Panel("PanelSettings", r, true);
		Buttons(home.PanelSettings.gameObject, enumHomeButtonType.SoundSwitch, enumHomeButtonType.MusicSwitch,
			enumHomeButtonType.GlowSwitch, enumHomeButtonType.ClearProgression, enumHomeButtonType.privacypolicy,
			enumHomeButtonType.CloseSettings);
		home.PanelConfirmResetGame = Panel("PanelConfirmResetGame", r, false);
		Label("lblConfirmReset", home.PanelConfirmResetGame.gameObject, "Reset progression?");
		Buttons(home.PanelConfirmResetGame.gameObject, enumHomeButtonType.SettingsConfirmResetYES,
			enumHomeButtonType.SettingsConfirmResetNO);

		r = Root("UIRootGameCenter", false);
		home.UIRootGameCenter = r.GetComponent<UIRoot>();
		var gc = r.AddComponent<UIHomeGameCenter>();
		// The sign-in and sign-out labels are both children of the sign-in button and are stored
		// as GameObjects, while the achievements and leaderboard labels are stored as Label's own
		// result.
		gc.loginBtn = HomeButton(enumHomeButtonType.GameCenterSignIn, r).gameObject;
		gc.lblLogin = Label("lblLogin", gc.loginBtn, "Sign in").gameObject;
		gc.lblLogout = Label("lblLogout", gc.loginBtn, "Sign out").gameObject;
		gc.loginAchievements = HomeButton(enumHomeButtonType.GameCenterAchievements, r).gameObject;
		gc.lblAchievements = Label("lblAchievements", gc.loginAchievements, "Achievements");
		gc.loginLeaderboard = HomeButton(enumHomeButtonType.GameCenterLeaderBoards, r).gameObject;
		gc.lblLeaderboard = Label("lblLeaderboard", gc.loginLeaderboard, "Leaderboards");
		HomeButton(enumHomeButtonType.BackHome, r);
	}

	// A level tile of the level selectors: number label, background, stars and lock sprites.
	static GameObject LevelButton(GameObject parent, int num)
	{
		// The name carries the 1-based level number, e.g. num 7 gives btnLevel7; only imgLock is
		// given a sprite name.
		var go = Button("btnLevel" + num, parent);
		var b = go.AddComponent<BtnLevelSelector>();
		b.labelLevelNum = Label("labelLevelNum", go);
		b.backGround = Sprite("backGround", go);
		b.imgStars = Sprite("imgStars", go);
		b.imgLock = Sprite("imgLock", go, "lock");
		return go;
	}

	static GameObject[] LevelButtons(GameObject parent)
	{
		// Index i holds level i + 1, so the tiles run 1 to 32; every call builds a fresh set, so
		// each cube face and the panel prefab own their own tiles.
		var r = new GameObject[32];
		for (int i = 0; i < 32; i++) r[i] = LevelButton(parent, i + 1);
		return r;
	}

	static GameObject DifficultyGo(GameObject parent, enumDifficulty d, out UILabel label, out UISprite background)
	{
		// The enum name is both the object name and the key into TextManager.translate, e.g.
		// Normal makes an object named Normal labelled with translate["Normal"].
		var go = Button(d.ToString(), parent);
		label = Label("lblDifficulty", go, TextManager.translate[d.ToString()]);
		background = Sprite("background", go, "btnSquare");
		return go;
	}

	/// <summary>
	/// Same objects as PageDifficulty; only the script differs: DifficultyButton here for the cube
	/// selector, BtnDifficulty there for the paged one.
	/// </summary>
	static DifficultyButton CubeDifficulty(GameObject parent, enumDifficulty d)
	{
		UILabel l; UISprite s;
		var b = DifficultyGo(parent, d, out l, out s).AddComponent<DifficultyButton>();
		b.difficulty = d; b.lblDifficulty = l; b.background = s;
		return b;
	}

	static BtnDifficulty PageDifficulty(GameObject parent, enumDifficulty d)
	{
		UILabel l; UISprite s;
		var b = DifficultyGo(parent, d, out l, out s).AddComponent<BtnDifficulty>();
		b.difficulty = d; b.lblDifficulty = l; b.background = s;
		return b;
	}

	public static void CubeLevelSelector()
	{
		Shared();
		var cam = Add<Camera>("camCube");
		var cube = Go("CubeLevels");
		cube.AddComponent<TweenRotation>().enabled = false;
		cube.AddComponent<MeshRenderer>().material = new Material { name = "matCube" };
		cube.AddComponent<MoveCubeTexture>().myTexture = Tex("cubeTexture");
		var faces = new PanelManager[4];
		for (int i = 0; i < 4; i++)
		{
			// Faces are named PanelLevelsPack001 to 004 (i = 0 gives 001) and are children of the
			// cube, each turned a further -90 degrees about y (0, -90, -180, -270).
			faces[i] = Add<PanelManager>("PanelLevelsPack00" + (i + 1), cube);
			faces[i].transform.localRotation = Quaternion.Euler(0, -90 * i, 0);
			faces[i].LblLevelTopTitle = Label("LblLevelTopTitle", faces[i].gameObject);
			faces[i].buttons = LevelButtons(faces[i].gameObject);
		}
		var m = Add<LevelSelectorManager>("LevelSelectorManager");
		m.camCube = cam;
		m.CubeLevels = cube;
		m.RepereCube = Go("RepereCube", cube);
		m.debugLabel = Label("debugLabel", m.gameObject);
		m.PanelLevelsPack001 = faces[0]; m.PanelLevelsPack002 = faces[1];
		m.PanelLevelsPack003 = faces[2]; m.PanelLevelsPack004 = faces[3];
		var ui = Root("UIRootLevels", true);
		m.btnDifficultyEasy = CubeDifficulty(ui, enumDifficulty.Easy);
		// Normal is wired to the Medium field, here and in LevelSelector.
		m.btnDifficultyMedium = CubeDifficulty(ui, enumDifficulty.Normal);
		m.btnDifficultyHard = CubeDifficulty(ui, enumDifficulty.Hard);
		HomeButton(enumHomeButtonType.BackHomeFromLevels, ui);
	}

	public static void LevelSelector()
	{
		Shared();
		// Built inside out: Anchor under Camera under the UISelectLevel root; the manager, stars,
		// difficulty and paging buttons all hang under Anchor, which the manager also gets as
		// PanelAnchorBase.
		var anchor = Go("Anchor", Go("Camera", Root("UISelectLevel", true)));
		var m = Add<HomeLevelSelectorManager>("HomeLevelSelectorManager", anchor);
		m.PanelAnchorBase = anchor;
		// Only one panel of 32 tiles is built here, unlike the cube's four faces, and it goes to
		// the manager as panelPrefab.
		var panel = Prefab("PanelLevels");
		panel.AddComponent<PanelManager>().buttons = LevelButtons(panel);
		m.panelPrefab = panel;
		m.stars = Add<ParticleSystem>("stars", anchor);
		m.btnDifficultyEasy = PageDifficulty(anchor, enumDifficulty.Easy);
		m.btnDifficultyMedium = PageDifficulty(anchor, enumDifficulty.Normal);
		m.btnDifficultyHard = PageDifficulty(anchor, enumDifficulty.Hard);
		m.btnLevelsPrevious = HomeButton(enumHomeButtonType.PreviousLevels, anchor).gameObject;
		m.btnLevelsNext = HomeButton(enumHomeButtonType.NextLevels, anchor).gameObject;
		HomeButton(enumHomeButtonType.BackHomeFromLevels, anchor);
	}
}
