/*
 * Runs one level of the square puzzle: it builds the level picture, resets the timer and UI, then
 * times play and drives the win glow. Start and NextLevel both go through loadOrRestartLevel,
 * which clears the state flags and builds invoke.tex from one SVG resource or from four SVG
 * renders stitched into a 2×2 grid. It then blurs that texture and hands off to squareManager and
 * SquareMoveManager. Update waits for gameSetted and for GlobalVar.gameAnimFinished, which
 * hideLblLevelNum sets after 3 s, and then calls displayUI once. After that it turns elapsed time
 * into starPercent, which getStarsLevel maps to 0–3 stars.
 */
using UnityEngine;
using System.Collections;
using Glow11;
using System.Collections.Generic;

public class SquareGameManager : MonoBehaviour
{
	public SquaresManager squareManager;
	public UITexture BtnPauseBackground;
	public UITexture BtnHintBackground;
	public SkyboxManager skyboxManager;
	public TutoHand tutoHand;
	public Glow11.Glow11 Glow11Cam;
	public GameObject particles;
	bool multiImage;
	public UIPanel pnlLevelNum;
	public UILabel lblLevelNum;
	public UISprite bckLvlNum;

	public GameObject prefabUIPause;
	public UIRoot UIPause;
	public UIRootHint uiRootHint;
	public GameObject PauseBtnPanel;
	public GameObject HintButton;

	public WelnoVan.PauseController pauseController;
	//sound
	public UITexture btnSoundTexture;
	public Texture2D texSoundON;
	public Texture2D texSoundOFF;
	//MusicButton
	public UITexture btnMusicTexture;
	public Texture2D texMusicON;
	public Texture2D texMusicOFF;

	public UITexture StarsInGame;
	public UITexture StarsInGameBackWhite;
	public Material GoodjobFallingStarMaterial;

    /// <summary>
    /// Single scene-wide instance, set in Awake and set again in Start.
    /// </summary>
    private static SquareGameManager instance = null;
    public static SquareGameManager Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        // A second manager in the scene destroys itself and its GameObject, so the first instance
        // stays the one used.
        if (instance != null && instance != this)
        {
            Destroy(this);
            Destroy(gameObject);
            return;
        }

        instance = this;
        GlobalVar.Instance.loadSoundAndMusicPref();
		// glowCam comes from the main camera's Glow11 component here, because GlowChangedState in
		// Start and LateUpdate use it without a null check.
		if (glowCam == null) {
			glowCam = Camera.main.GetComponent<Glow11.Glow11>();
		}
    }
	public class ColorItem
	{
		public Color FrontColor;
		public Color BackColor;

		public ColorItem(Color front, Color back)
		{
			FrontColor = front;
			BackColor = back;
		}
	}
	/// <summary>
	/// Converts 0–255 channels to Unity's 0–1 floats with full alpha, e.g. col(255, 142, 0) gives
	/// (1, ~0.557, 0, 1).
	/// </summary>
	Color col(int r,int g,int b)
	{
		return new Color((float)r/255.0f,(float)g/255.0f,(float)b/255.0f,1);
	}
	void  Start()
	{
		GlowChangedState();
		AdsManager.Hide();
		colorPool = new List<ColorItem>();
        colorPool.Add(new ColorItem(col(255, 255, 255), col(0, 255, 255)));
		colorPool.Add(new ColorItem(col(255, 0, 0), col(0, 255, 255)));

		colorPool.Add(new ColorItem(col(255, 142, 0), col(0, 0, 134)));
		colorPool.Add(new ColorItem(col(255, 142, 0), col(255, 238, 144)));
		colorPool.Add(new ColorItem(col(0, 255, 0), col(0, 255, 255)));

		gameSetted = false;
		gameStarted = false;
		finished = false;
		// Scale is read once, before the first level loads.
		starInitialWidth = StarsInGame.transform.localScale.x;
		GlobalVar.Instance.gameIsReady = false;
		instance = this;
		// Relative to an 800 px width: a 1600 px screen gives 2, which doubles the glow ramp-up
		// speed in Update.
		widthFactor = Screen.width / 800.0f;
		loadOrRestartLevel();
	}
	
	public void loadOrRestartLevel()
	{
		AdsManager.Hide();
		GoodJobManager.Instance.hideMe();
		// Random.Range on ints excludes the max, so this picks 0 or 1, roughly an even chance.
		GoodJobManager.Instance.GoodJobWithSquare = Random.Range(0, 2) == 1; 
		gameSetted = false;
		gameStarted = false;
		finished = false;
		GlobalVar.Instance.gameAnimFinished = false;
		GlobalVar.Instance.gameIsReady = false;

		// A pause left open from the previous level is resumed and its menu removed before the new
		// level loads.
		if(UIPause!= null)
		{
			ResumeGame();
		}
		uiRootHint.gameObject.SetActiveRecursively(false);
		playMusic();
		glowSoundPlayed = false;
		Destroy(tmpParticles);
		//affiche le num de niveau			
		pnlLevelNum.gameObject.SetActive(true);
		pnlLevelNum.GetComponent<TweenPosition>().ResetToBeginning();
		pnlLevelNum.GetComponent<TweenPosition>().Play(true);
		// The stored index is zero-based, so index 4 shows as level 5 through the translated
		// format string.
		lblLevelNum.text = string.Format(TextManager.translate["Level : {0}"], GlobalVar.Instance.currentLoadedLevelIdx+1);
		Debug.Log(lblLevelNum.text);

		//logic
		GameCenterManager.Instance.checkAchievement(
			GlobalEnums.enumAchievement.TutorialCompleted,
			GlobalVar.Instance.currentLoadedLevelIdx); //completed tuto for this level


		CloudManager.Instance.saveCloud();
		StartCoroutine("activePlanes");
		GoodJobManager.Instance.hideMe();
		if (GlobalVar.Instance.customImages)
		{
			SquareMoveManager.Instance.setTutoLevel(-1);
			tutoHand.hideTuto();
		}
		else
		{
			switch (GlobalVar.Instance.currentLoadedLevelIdx)
			{
				case 0:
					SquareMoveManager.Instance.setTutoLevel(0);
					tutoHand.activateTuto();
					break;
				case 1:
					SquareMoveManager.Instance.setTutoLevel(1);
					tutoHand.activateTuto();
					break;
				case 2:
					SquareMoveManager.Instance.setTutoLevel(2);
					tutoHand.activateTuto();
					break;
				default:
					SquareMoveManager.Instance.setTutoLevel(-1);
					tutoHand.hideTuto();
					break;
			}
		}
        // The hand is hidden whatever the branch above chose; hideLblLevelNum shows it again after
        // 3 s if SquareMoveManager is in tutorial mode.
        tutoHand.hideTuto();
		var invoke = GameObject.Find("Managers").GetComponent<Invoke>();
		// The level list is read at index + 1. An entry holding commas, such as two names, splits
		// into more than one piece and marks the level as multi-image.
		string[] breakSpot = LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx + 1].Split(",".ToCharArray());
		if (breakSpot.Length > 1) {
			multiImage = true;
		} else {
			multiImage = false;
		}
		// Single-image levels and custom-image mode share this branch; in custom mode invoke's
		// current SVG and texture are left as they are.
		if (!multiImage || GlobalVar.Instance.customImages)
		{
			int randomFrontColor = Random.Range(0, colorPool.Count);

			skyboxManager.SkyboxColor = col(255, 118, 118);
			if (GlobalVar.Instance.customImages)
			{
			}
			else // Normal mode
			{
				svgFile = "SVGFiles/" + LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx + 1];
				
				invoke.SVGFile = (TextAsset)Resources.Load(svgFile, typeof(TextAsset));
				// Render size follows screen height: up to 1200 px gives 512×512 and anything
				// taller gives 768×768.
				if (Screen.height <= 500)
				{
					invoke.width = 512;
					invoke.height = 512;
				}
				else if (Screen.height <= 1200)
				{
					invoke.width = 512;
					invoke.height = 512;
				}
				else
				{
					invoke.width = 768;
					invoke.height = 768;
				}
				invoke.ColorStart = colorPool[randomFrontColor].FrontColor;
				invoke.LoadSVG();
			}
		
		}
		else //the svg files are load manually
		{
			// Multi-image levels render the SVGs at indices idx, idx-1, idx-2 and idx-3 at
			// 256×256, so the index must be at least 3 for every lookup to stay in range.
			int randomFrontColor = Random.Range(0, colorPool.Count);
	
			skyboxManager.SkyboxColor = col(255, 118, 118);
			invoke.ColorStart = colorPool[randomFrontColor].FrontColor;
			invoke.width = 256;
			invoke.height = 256;
			//Loading textures
			Texture2D resultTex = new Texture2D(512, 512, TextureFormat.ARGB32, false);
			Texture2D tex1 = new Texture2D(256, 256, TextureFormat.ARGB32, false);
			Destroy(tex1);
			tex1 = invoke.SVG2Texture2D(GlobalVar.loadFileToTxt("SVGFiles/" + LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx]));
			Texture2D tex2 = new Texture2D(256, 256, TextureFormat.ARGB32, false);
			Destroy(tex2);
			tex2 = invoke.SVG2Texture2D(GlobalVar.loadFileToTxt("SVGFiles/" + LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx-1]));
			Texture2D tex3 = new Texture2D(256, 256, TextureFormat.ARGB32, false);
			Destroy(tex3);
			tex3 = invoke.SVG2Texture2D(GlobalVar.loadFileToTxt("SVGFiles/" + LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx-2]));
			Texture2D tex4 = new Texture2D(256, 256, TextureFormat.ARGB32, false);
			Destroy(tex4);
			tex4 = invoke.SVG2Texture2D(GlobalVar.loadFileToTxt("SVGFiles/" + LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx-3]));
			//mixing
			resultTex.SetPixels(0,		0,		256,256, tex1.GetPixels());
			resultTex.SetPixels(256,	0,		256,256, tex2.GetPixels());
			resultTex.SetPixels(0,		256,	256,256, tex3.GetPixels());
			resultTex.SetPixels(256,	256,	256,256, tex4.GetPixels());
			resultTex.Apply();

			// The grid is copied into a fresh 512×512 texture owned by invoke, so the scratch
			// textures can all be destroyed on the next line.
			invoke.tex = new Texture2D(512, 512, TextureFormat.ARGB32, false);
			invoke.tex.SetPixels (resultTex.GetPixels ());
			invoke.tex.Apply ();
			Destroy(resultTex); Destroy(tex1); Destroy(tex2); Destroy(tex3); Destroy(tex4);
		}




		// Blur applies on both paths, replacing invoke.tex with the blurred result.
		invoke.tex = BlurTexture.Apply (invoke.tex);

		BtnPauseBackground.color = invoke.ColorStart;
		BtnHintBackground.color = invoke.ColorStart;

		squareManager.startOrRestartGame(false, multiImage, GlobalVar.Instance.currentDifficulty);

		SquareMoveManager.Instance.StartOrRestartLevel();
		//this is the last: starting the full game!!! yeah
		StartCoroutine("showLblLevelNumNow");
		StartCoroutine("hideLblLevelNum");
		hideGameUI();
		// Set last, so the Escape handling and the start check in Update only see a fully built
		// level.
		gameSetted = true;
        ScreenBreaker.Instance.createSceneBreak();
	}
	/// <summary>
	/// After 0.1 s, enables all six square containers; levels past index 2 also hide the tutorial
	/// target.
	/// </summary>
	IEnumerator activePlanes()
	{
		yield return new WaitForSeconds(0.1f);
		SquaresManager.Instance.container.SetActiveRecursively(true);
		SquaresManager.Instance.container2.SetActiveRecursively(true);
		SquaresManager.Instance.container3.SetActiveRecursively(true);
		SquaresManager.Instance.container4.SetActiveRecursively(true);

		SquaresManager.Instance.container5.SetActiveRecursively(true);
		SquaresManager.Instance.container6.SetActiveRecursively(true);
		if (GlobalVar.Instance.currentLoadedLevelIdx > 2)
		{
			SquaresManager.Instance.hideTutoTarget();
		}
	}
	IEnumerator hideLblLevelNum()
	{
		yield return new WaitForSeconds(3f);
		GlobalVar.Instance.gameAnimFinished = true;
		lblLevelNum.gameObject.SetActiveRecursively(false);
		bckLvlNum.gameObject.SetActiveRecursively(false);
		if (SquareMoveManager.Instance.tutorialMode)
		{
			tutoHand.activateTuto();
		}
	}
	IEnumerator showLblLevelNumNow()
	{
		yield return new WaitForSeconds(0.01f);
		lblLevelNum.gameObject.SetActiveRecursively(true);
		bckLvlNum.gameObject.SetActiveRecursively(true);
	}
	
	bool GlowEffectWin;
	float glowIntensityFactor;
	bool glowPositiveDirection = true;
	bool glowSoundPlayed;
	GameObject tmpParticles;
	
	
	//OnLevelWon
	public void ActivateWinGlow()
	{
		GlowEffectWin = true;
		glowIntensityFactor = 0.0f;
		glowPositiveDirection = true;
	}
	
	/// <summary>
	/// Called once per level from Update when play can begin. It resets the timer and sets
	/// gameIsReady, then shows the pause panel; the hint button appears only after the first three
	/// levels.
	/// </summary>
	void displayUI()
	{
		// start timer
		starPercent = 1.0f;
		currentTime = 0.0f;
		// Easy allows 30 s, Normal 60 s and Hard 90 s; any other difficulty keeps the previous
		// maxTime.
		switch (GlobalVar.Instance.currentDifficulty)
		{
			case GlobalEnums.enumDifficulty.Easy:
				maxTime = 30.0f;
				break;
			case GlobalEnums.enumDifficulty.Normal:
				maxTime = 60.0f;
				break;
			case GlobalEnums.enumDifficulty.Hard:
				maxTime = 90.0f;
				break;
		}
		finishedTime = 0.0f;
		finished = false;
		GlobalVar.Instance.gameIsReady = true;
		showGameUI();
		if (GlobalVar.Instance.currentLoadedLevelIdx > 2)
		{
			HintButton.SetActive(true);
		}
		else
		{
			HintButton.SetActive(false);
		}
	}

	public void hideHintButton()
	{
		HintButton.SetActive(false);
	}

	/// <summary>
	/// Adapts glow blur iterations to the average frame rate. Below 5 fps the reading counts as not
	/// yet measured; under 24 gives 1 iteration, 28 or more gives 3, and 26 fps lands in between
	/// with 2.
	/// </summary>
	void LateUpdate() {
		if (GlobalVar.Instance.useGlowEffect == false) {
			return;
		}

		if (GlobalVar.Instance.useGlowEffect)
		{
			float averageFPS = FPSCounter.Instance.getAvgFps();
			if (averageFPS < 5.0f)
			{
				return; //error fps not calculated
			}
			if (averageFPS < 24.0f)//disable blur full
			{
				glowCam.settings.iterations = 1;
			}
			else if (averageFPS >= 28.0f)
			{
				glowCam.settings.iterations = 3;
			}
			else
			{
				glowCam.settings.iterations = 2;
			}
		}
	}
	/// <summary>
	/// With glow disabled, iterations are pinned to 1, since LateUpdate returns early and never
	/// adjusts them.
	/// </summary>
	void GlowChangedState()
	{
		if (GlobalVar.Instance.useGlowEffect == false) {
			glowCam.settings.iterations = 1;
		}
	}

	private Glow11.Glow11 glowCam;
	bool gameStarted;
	bool gameSetted;
	public bool finished;
	public float currentTime;
	public float finishedTime;
	private float widthFactor = 1.0f;
    public string svgFile = "SVGFiles/gzanimals";
    public List<ColorItem> colorPool;

	//HUD
	//TIMER
	public float starPercent =1f;
	public float starInitialWidth = 128;
	
	public float maxTime =30.0f;

	/// <summary>
	/// Escape is handled in priority order: close the Facebook panels, go to the next level when
	/// finished, close an open hint dialog, otherwise pause once the level is set. The finished
	/// branch does not return, so the rest of Update still runs that frame.
	/// </summary>
	void Update () {

		// start by pressing on Android Back button

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (FacebookManager.Instance != null && FacebookManager.Instance.isActive)
			{ 
				FacebookManager.Instance.DisableAllPanel(true);
				return;
			}
			else if (finished)
			{ 
				Instance.NextLevel();
			}
			else if (Instance.uiRootHint.gameObject.activeSelf)
			{ 
				showGameUI();
				hideHintDialog();
				return;
			}
			else if (gameSetted)
			{
				Debug.Log("pause game escape");
				PauseGame();
				return;
			}
		}
		
		
		// gameStarted makes this fire only once per level, after the level-number animation.
		if (gameSetted && GlobalVar.Instance.gameAnimFinished && !finished && !gameStarted)
		{
			gameStarted = true;
			displayUI();
		}
		if (!finished)
		{
			// Time counted before displayUI is dropped when displayUI sets currentTime back to
			// zero.
			currentTime += Time.deltaTime;

			// At Normal (60 s), 20 s played gives 1 - 0.333 = 0.667, which is 3 stars. At 60 s or
			// more the clamp reaches 1 and the result is 0. The lower bound keeps the value at
			// most 0.999999.
			starPercent = 1.0f - Mathf.Clamp( currentTime/maxTime, 0.000001f, 1.0f);
			StarsInGame.fillAmount = getStarPercent();
		}

		//LOGIC
		if (GlowEffectWin)
		{
			// si premier effet glow => son flash
			if (! glowSoundPlayed)
			{
				AudioManager.Instance.playSound(GlobalEnums.enumSound.flash);
				glowSoundPlayed = true;
			}

			///GlowCam
			if (glowPositiveDirection)
			{
				// The rise scales with widthFactor but the fall does not: with widthFactor 1,
				// boost climbs from 0 to 5 in about 0.33 s and falls to 1 in about 0.27 s. It then
				// snaps to exactly 1 and the effect stops.
				glowIntensityFactor += 15.0f*widthFactor*Time.deltaTime;
				Glow11Cam.settings.boostStrength = glowIntensityFactor;
				if (glowIntensityFactor >= 5.0f)
				{
					glowPositiveDirection = false;
				}
			}
			else
			{
				glowIntensityFactor -= 15.0f*Time.deltaTime;
				Glow11Cam.settings.boostStrength = glowIntensityFactor;
				if (glowIntensityFactor <= 1.0f)
				{
					Glow11Cam.settings.boostStrength = 1;
					GlowEffectWin = false;
				}
			}
		}
	}
	public void hideGameUI()
	{
		PauseBtnPanel.SetActiveRecursively(false);
	}
	public bool isPaused= false;
	public void showGameUI()
	{
		PauseBtnPanel.SetActiveRecursively(true);
	}

	public void GameWon()
	{
		GoodJobManager.Instance.showMe();
		// The falling-star material takes the texture from the Invoke component on this
		// GameObject.
		GoodjobFallingStarMaterial.mainTexture =   this.GetComponent<Invoke>().tex;
		tmpParticles = (GameObject)Instantiate(particles);
		tmpParticles.GetComponent<ParticleSystem>().Play();

		hideGameUI();
	}

	/// <summary>
	/// Advances the level and wraps to 0 once the index reaches maxLevelCount.
	/// </summary>
	public void NextLevel()
	{
		AdsManager.Hide();
		GlobalVar.Instance.currentLoadedLevelIdx++;
		if (GlobalVar.Instance.currentLoadedLevelIdx >= GlobalVar.Instance.maxLevelCount)
		{
			GlobalVar.Instance.currentLoadedLevelIdx = 0;
		}
		loadOrRestartLevel();
	}

	public void switchPause()
	{
		if (isPaused)
		{
			ResumeGame();
		}
		else
		{
			PauseGame();
		}
	}
	/// <summary>
	/// The isPaused guard stops repeated Escape presses from creating duplicate pause menus.
	/// </summary>
	public void PauseGame()
	{
		if (isPaused)
			return;
		isPaused = true;
		pauseController.activatePause = true;
		UIPause = ((GameObject)Instantiate(prefabUIPause)).GetComponent<UIRoot>();
	}
	/// <summary>
	/// UIPause must refer to a live pause root here, because its GameObject is destroyed with no
	/// check.
	/// </summary>
	public void ResumeGame()
	{
		isPaused = false;
		pauseController.activatePause = false;
		Destroy(UIPause.gameObject);
	}
	
	public void showHintDialog()
	{
		uiRootHint.gameObject.SetActiveRecursively(true);
		uiRootHint.showRightPanel();
	}
	public void hideHintDialog()
	{
		uiRootHint.gameObject.SetActiveRecursively(false);
	}
	public void playMusic()
	{
		if (GlobalVar.Instance.musicActivated)
		{
			AudioManager.Instance.playMusic(GlobalEnums.enumMusic.inGameBGM);
		}
	}

	public float getStarPercent()
	{
		return starPercent;
	}
	/// <summary>
	/// Thresholds: above 0.66 earns 3 stars, above 0.33 earns 2, at least 0.000001 earns 1, and 0
	/// once time has run out.
	/// </summary>
	public int getStarsLevel()
	{
		if (getStarPercent() > 0.66f)
		{
			return 3;
		}
		else if (getStarPercent() > 0.33f)
		{
			return 2;
		}
		else if (getStarPercent() >= 0.000001f)
		{
			return 1;
		}
		else
		{ return 0; }
	}
}
