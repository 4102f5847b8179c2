// Host side: the builders of the two puzzle screens. Game is run by GameManager, PlaneManager3 and
// MoveManager; SquareGame by SquareGameManager, SquaresManager and SquareMoveManager. Both share one board
// (Board): the picture's six layers, the sky, the tutorial hand and targets, the in-game buttons and star
// gauge, the level-number banner, the hint dialog, both congratulation layouts, the pause-menu and
// win-particle prefabs, and a PauseController that freezes the picture. Each object is one that a script
// of the screen uses, with the fields it dereferences set (GameManager and SquareGameManager name their
// fields alike, as do the two tile builders and the two move managers, so Board sets them through
// `dynamic`). Objects are named after their fields, buttons after their button type.
using System.Collections.Generic;
using UnityEngine;
using GlobalEnums;
using WelnoVan;
using WelnoVan.PauseTypes;
using static SceneKit;

public static class GameScreens
{
	public static void Game()
	{
		Shared();
		var game = Add<GameManager>("Managers");
		var planes = Add<PlaneManager3>("PlaneManager3");
		game.planeManager = planes;
		Board(game, planes, Add<MoveManager>("Picture"));
	}

	public static void SquareGame()
	{
		Shared();
		var game = Add<SquareGameManager>("Managers");
		var squares = Add<SquaresManager>("SquaresManager");
		game.squareManager = squares;
		var board = Board(game, squares, Add<SquareMoveManager>("Picture"));
		squares.prefabSquare = Prefab("square");
		squares.prefabSquare.AddComponent<MeshFilter>();
		squares.prefabSquare.AddComponent<MeshRenderer>();
		squares.squares = new List<GameObject>();
		squares.panelCubes = Add<UIPanel>("panelCubes", board);
	}

	static readonly string[] Faces = { "front", "back", "left", "right", "top", "bottom" };

	// The shared board. game: GameManager or SquareGameManager (on `Managers`, with the SVG loader);
	// planes: the tile builder; mover: the move manager, whose object holds the six layers. Returns the UI root.
	static GameObject Board(dynamic game, dynamic planes, dynamic mover)
	{
		GameObject managers = game.gameObject, picture = mover.gameObject, camera = MainCamera();
		camera.transform.position = new Vector3(0, 0, -10);
		// The tile builders read their own position as the camera's (tiles keep their size at any depth).
		planes.transform.position = camera.transform.position;
		managers.AddComponent<Invoke>();
		managers.AddComponent<HintManager>();
		managers.AddComponent<FPSCounter>();
		managers.AddComponent<ScreenBreaker>();
		game.pauseController = Freezer(managers);
		game.Glow11Cam = camera.GetComponent<Glow11.Glow11>();
		game.GoodjobFallingStarMaterial = Mat("GoodjobFallingStarMaterial");

		// The six layers the move manager turns and the tiles are built into.
		planes.mat = Mat("matPicture");
		for (int i = 1; i <= 6; i++)
		{
			string n = i == 1 ? "" : i.ToString();
			var layer = Go("container" + n, picture);
			Set(planes, "container" + n, layer);
			Set(mover, "target" + n, layer.transform);
		}
		GameObject first = planes.container;

		var sky = Go("cameraSkybox");
		mover.cameraSkybox = sky;
		var skybox = sky.AddComponent<SkyboxManager>();
		var skyMat = Mat("matSkybox");
		foreach (var f in Faces)
		{
			var face = Go(f, sky);
			face.AddComponent<MeshRenderer>().sharedMaterial = skyMat;
			Set(skybox, f, face);
		}
		game.skyboxManager = skybox;

		// Tutorial targets: the container keeps halfway to the first layer, the camera target halfway to it.
		var targetContainer = Go("targetContainer");
		targetContainer.AddComponent<TargetScript>().BB = first;
		var targetCam = Go("targetCam");
		targetCam.AddComponent<MeshRenderer>().sharedMaterial = Mat("matTarget");
		targetCam.AddComponent<TutoTarget>().container = targetContainer;
		planes.targetContainer = targetContainer;
		planes.targetCamera = targetCam;

		var ui = Go("UI");
		var root = ui.AddComponent<UIRoot>();
		var hand = Add<TutoHand>("TutoHand");
		hand.imgHand = Sprite("imgHand", ui, "hand").gameObject;
		hand.targetCam = targetCam;
		hand.targetContainer = targetContainer;
		hand.uiRootOfHand = root;
		game.tutoHand = hand;

		var banner = Add<UIPanel>("pnlLevelNum", ui);
		var tween = banner.gameObject.AddComponent<TweenPosition>();
		tween.from = new Vector3(0, 500, 0);
		tween.to = new Vector3(0, 250, 0);
		tween.duration = 0.5f;
		game.pnlLevelNum = banner;
		game.bckLvlNum = Sprite("bckLvlNum", banner.gameObject, "bckLvlNum");
		game.lblLevelNum = Label("lblLevelNum", banner.gameObject);

		var panel = Go("PauseBtnPanel", ui);
		game.PauseBtnPanel = panel;
		game.BtnPauseBackground = GameButton(enumGameButtonType.Pause, panel).btnUITexture;
		var hint = GameButton(enumGameButtonType.Hint, panel);
		game.HintButton = hint.gameObject;
		game.BtnHintBackground = hint.btnUITexture;
		game.StarsInGameBackWhite = Texture("StarsInGameBackWhite", panel, Tex("starsBackWhite"));
		game.StarsInGame = Texture("StarsInGame", panel, Tex("stars"));

		game.uiRootHint = HintDialog(ui);

		var goodJob = Add<GoodJobManager>("GoodJobManager");
		goodJob.GoodJobRoot = Congrats("GoodJobRoot", ui);
		var square = Congrats("GoodJobWithSquareAdsRoot", ui);
		square.AddComponent<UIWidget>();
		square.AddComponent<GoodJobResizeMeForSquare>();
		square.AddComponent<SAMESIZE>();
		goodJob.GoodJobWithSquareAdsRoot = square;

		var pause = Prefab("UIPause");
		pause.AddComponent<UIRoot>();
		pause.AddComponent<UIRootPause>();
		foreach (var t in new[] { enumGameButtonType.Resume, enumGameButtonType.BackToLevels, enumGameButtonType.BackToHome,
			enumGameButtonType.SoundSwitch, enumGameButtonType.MusicSwitch, enumGameButtonType.OtherGames })
			GameButton(t, pause);
		game.prefabUIPause = pause;
		var particles = Prefab("particles");
		particles.AddComponent<ParticleSystem>();
		game.particles = particles;
		return ui;
	}

	// Pausing disables the game and move managers (the timer, keys, drags and the layers' turning) and
	// the falling tiles, and pauses the win particles; the pause menu, not listed, keeps running.
	static PauseController Freezer(GameObject on)
	{
		var pc = on.AddComponent<PauseController>();
		pc.activeFilterMask = ActiveFilterMask.BehaviourFilter;
		pc.behaviourPausing = PauseInclusion.Pause;
		pc.dontBlockComponentsMask = DoNotBlockSpecialComponents.ParticleSystems;
		pc.selectedTypes = new List<TypeAttributes>();
		foreach (var n in new[] { "GameManager", "SquareGameManager", "MoveManager", "SquareMoveManager", "PieceFallDown", "ParticleSystem" })
			pc.selectedTypes.Add(new TypeAttributes { script = new UnityEngine.Object { name = n }, affects = TypeAttributes.PausingAffects.JustThisBehaviour });
		return pc;
	}

	static UIRootHint HintDialog(GameObject ui)
	{
		var h = Off("UIRootHint", ui).AddComponent<UIRootHint>();
		var ask = Add<UIPanel>("PanelAskHint", h.gameObject);
		var none = Add<UIPanel>("PanelNoMoreHint", h.gameObject);
		h.PanelAskHint = ask;
		h.PanelNoMoreHint = none;
		h.lbl1HintByHourInAskHints = Label("lbl1HintByHourInAskHints", ask.gameObject, "1 free hint every 24 hours").gameObject;
		GameButton(enumGameButtonType.UseHintYes, ask.gameObject);
		GameButton(enumGameButtonType.UseHintNo, ask.gameObject);
		h.btnGetUnlimitedHintInAskHints = GameButton(enumGameButtonType.GetUnlimitedHints, ask.gameObject).gameObject;
		h.lblNextHint = Label("lblNextHint", none.gameObject);
		GameButton(enumGameButtonType.GetUnlimitedHints, none.gameObject);
		GameButton(enumGameButtonType.UseHintNo, none.gameObject);
		return h;
	}

	// A congratulation layout (hidden): labels and buttons under parents that carry the Animation that
	// CongratsManager rewinds and plays, three animated stars, the three social buttons.
	static GameObject Congrats(string name, GameObject ui)
	{
		var root = Off(name, ui);
		var c = root.AddComponent<CongratsManager>();
		c.lblCongrats = Label("lblCongrats", Animated("Congrats", root)).gameObject;
		c.lblTime = Label("lblTime", Animated("Time", root)).gameObject;
		var buttons = Animated("Buttons", root);
		c.btnRetry = GameButton(enumGameButtonType.GoodJobRetry, buttons).gameObject;
		c.btnNext = GameButton(enumGameButtonType.GoodJobNext, buttons).gameObject;
		c.btnMenu = GameButton(enumGameButtonType.GoodJobMenu, buttons).gameObject;
		var stars = Go("Stars", root);
		c.star1 = Animated(Sprite("star1", stars, "star").gameObject);
		c.star2 = Animated(Sprite("star2", stars, "star").gameObject);
		c.star3 = Animated(Sprite("star3", stars, "star").gameObject);
		foreach (var t in new[] { enumFacebookButtonType.ShareScore, enumFacebookButtonType.InviteFriends, enumFacebookButtonType.Scores })
			FbButton(t, root);
		return root;
	}

	static GameObject Animated(string name, GameObject parent) { return Animated(Go(name, parent)); }

	static GameObject Animated(GameObject go)
	{
		go.AddComponent<Animation>();
		return go;
	}

	static Material Mat(string name)
	{
		return new Material { name = name };
	}

	// Sets a field named in a loop (container2, target2 ...).
	static void Set(object o, string field, object value)
	{
		o.GetType().GetField(field).SetValue(o, value);
	}

	// The screen's main camera, made by SceneKit.Shared.
	static GameObject MainCamera()
	{
		GameObject cam = null;
		foreach (var go in Host.Objects)
			if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null) cam = go;
		return cam;
	}
}
