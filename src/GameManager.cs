/*
 * Runs one puzzle level as a scene singleton: it builds the level picture, runs the star
 * countdown, handles pause, hint and Escape input, and plays the win glow. loadOrRestartLevel
 * resets the per-level flags and reads the level entry from LevelsManager. It renders either one
 * SVG or a 2x2 mosaic of four SVGs into the Invoke component's texture, blurs it, and then hands
 * off to PlaneManager3 and MoveManager. Update waits for both gameSetted and
 * GlobalVar.gameAnimFinished before calling displayUI once, then drains the star over maxTime
 * seconds. GameWon shows the congratulation panel and particles, and NextLevel advances or returns
 * to the level selector.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using WelnoVan;
using Glow11;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Filled in Awake. A second GameManager destroys itself, so Instance keeps pointing at the
	/// first one.
	/// </summary>
	private static GameManager instance=null;
	public static GameManager Instance {
		get { return instance; }
	}
	
	public PlaneManager3 planeManager;
	public UITexture BtnPauseBackground;
	public UITexture BtnHintBackground;
    public SkyboxManager skyboxManager; 
	public TutoHand tutoHand;
	
	private bool multiImage; //true si on fait une image multi
	/// <summary>
	/// Set in Start to Screen.width/800, so a 1600 px wide screen gives 2, which doubles how fast
	/// the win glow rises in Update.
	/// </summary>
	private float widthFactor=1;
	
	public Glow11.Glow11 Glow11Cam;
	
	public GameObject particles;
	
	//Les level settings
	public string svgFile="SVGFiles/gzanimals";
	
	public UIPanel pnlLevelNum;
	public UILabel lblLevelNum;
	public UISprite bckLvlNum;
	
	public GameObject prefabUIPause;
	public UIRoot	UIPause;
	public UIRootHint uiRootHint;
	
	public GameObject PauseBtnPanel;
	public GameObject HintButton;
	public PauseController pauseController;
	
	/// <summary>
	/// Update lowers this from 0.999999 toward 0 as currentTime nears maxTime, and getStarsLevel
	/// turns it into 0 to 3 stars.
	/// </summary>
	public float starPercent=1f; // progression de l'étoile
	public float starInitialWidth=128f; // largeur max de l'étoile lorsqu'elle est totalement remplie
	
	// sons
	public UITexture					btnSoundTexture;
	public Texture2D					texSoundON;
	public Texture2D					texSoundOFF;
	
	public UITexture					btnMusicTexture;
	public Texture2D					texMusicON;
	public Texture2D					texMusicOFF;

    public UITexture StarsInGame;
    public UITexture StarsInGameBackWhite;
	public Material GoodjobFallingStarMaterial;

	public float currentTime;
	public float maxTime=30;
	public float finishedTime;
	
	/// <summary>
	/// gameSetted turns true at the end of loadOrRestartLevel, and gameStarted turns true when
	/// Update calls displayUI, so the game UI is shown once per level.
	/// </summary>
	private bool gameStarted = false;
	private bool gameSetted = false;
	public bool finished = false;
	
	public List<ColorItem> colorPool;
	/// <summary>
	/// Only FrontColor is read in this file; it becomes the Invoke start colour and the button
	/// tint.
	/// </summary>
	public class ColorItem {
		public Color FrontColor;
		public Color BackColor;
		public ColorItem (Color front, Color back) {
			this.FrontColor=front;
			this.BackColor=back;
		}
	}
	/// <summary>
	/// Win glow state: Update raises boostStrength to 5, then lowers it to 1 and clears
	/// GlowEffectWin.
	/// </summary>
	bool GlowEffectWin=false;
	private float glowIntensityFactor=0;
	private bool glowPositiveDirection=true;
	
	bool glowSoundPlayed=false;
	
	public bool mmusiaIsOpen=false;

	/// <summary>
	/// Created by GameWonThread and destroyed at the next loadOrRestartLevel.
	/// </summary>
	GameObject tmpParticles;
	
	public bool isPaused=false;

	/// <summary>
	/// Converts 0-255 channels to Unity's 0-1 floats with opaque alpha, e.g. 255,118,118 gives (1,
	/// 0.463, 0.463, 1).
	/// </summary>
	private Color col(int r, int g,int b) {
		return new Color((float)r/255f,(float)g/255f,(float)b/255f,1f);			
	}
	
	void Awake() {
		if (instance != null && instance != this)
		{
			GameObject.Destroy(this);
			GameObject.Destroy(this.gameObject);
			return;
		} else {
			instance = this;
			GlobalVar.Instance.loadSoundAndMusicPref();
		}

	}
	
	/// <summary>
	/// colorPool must be filled before loadOrRestartLevel, because its Count bounds the random
	/// colour index.
	/// </summary>
	void Start () {
		GlowChangedState();
		AdsManager.Hide();
		colorPool = new List<ColorItem>();
		
		colorPool.Add(new ColorItem(col(255,255,255),col(0,255,255)));
		colorPool.Add(new ColorItem(col(255,0,0),col(0,255,255)));
		colorPool.Add(new ColorItem(col(255,142,0),col(0,0,134)));
		colorPool.Add(new ColorItem(col(255,142,0),col(255,238,144)));
		colorPool.Add(new ColorItem(col(0,255,0),col(0,255,255)));
		
		gameSetted=false;
		gameStarted=false;
		finished=false;
		this.starInitialWidth=StarsInGame.transform.localScale.x;		
		GlobalVar.Instance.gameIsReady=false;

		instance=this;
		widthFactor = Screen.width/800f;
		loadOrRestartLevel();
	}
	
	/// <summary>
	/// Called from Start and NextLevel. Every flag that Update checks is reset here, and gameSetted
	/// is set last.
	/// </summary>
	public void loadOrRestartLevel() {
		// Indices 10, 50 and 100 are shown to the player as levels 11, 51 and 101.
		if(GlobalVar.Instance.currentLoadedLevelIdx==10
           ||GlobalVar.Instance.currentLoadedLevelIdx==50
           ||GlobalVar.Instance.currentLoadedLevelIdx==100) {
				PluginScript.Instance.showAsk4Rate();
			}
		
		if(GlobalVar.Instance.currentLoadedLevelIdx>=15 && GlobalVar.Instance.currentLoadedLevelIdx%5==0)
		{
			Debug.Log ("preload Interstitiel");
		}
		
		AdsManager.Hide();
		
		GoodJobManager.Instance.hideMe();
		
		// Random.Range on ints excludes the upper bound, so this yields 0 or 1 and picks the
		// square layout about half the time. GoodJobManager.showMe can still turn it off.
		GoodJobManager.Instance.GoodJobWithSquare = (UnityEngine.Random.Range(0,2)==1);
		
		gameSetted = false;
		gameStarted = false;
		finished = false;
		GlobalVar.Instance.gameAnimFinished=false;
		GlobalVar.Instance.gameIsReady=false;

		// A pause UI left open is closed through ResumeGame, so isPaused and pauseController are
		// cleared before the new level starts.
		if(UIPause!=null) {
			ResumeGame();
		}
		uiRootHint.gameObject.SetActiveRecursively(false);
		
		playMusic();
		
		glowSoundPlayed = false;

		Destroy(tmpParticles);
		pnlLevelNum.gameObject.SetActive(true);
		
		pnlLevelNum.GetComponent<TweenPosition>().ResetToBeginning();
		pnlLevelNum.GetComponent<TweenPosition>().Play(true);
		// The label is one-based, so index 0 reads as level 1.
		lblLevelNum.text = string.Format(TextManager.translate["Level : {0}"],GlobalVar.Instance.currentLoadedLevelIdx+1);
		Debug.Log(lblLevelNum.text);
		
		string difficulty="";
		switch (GlobalVar.Instance.currentDifficulty) {
		case GlobalEnums.enumDifficulty.Easy : difficulty="easy";break;
		case GlobalEnums.enumDifficulty.Normal : difficulty="normal";break;
		case GlobalEnums.enumDifficulty.Hard : difficulty="hard";break;
		}
		PluginScript.Instance.track("/Start/Level/"+difficulty+"/" + Common.int2String000000(GlobalVar.Instance.currentLoadedLevelIdx+1));

		GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.TutorialCompleted, GlobalVar.Instance.currentLoadedLevelIdx);

		
		CloudManager.Instance.saveCloud();
		// Started by name; the plane containers are switched on 0.1 s later.
		StartCoroutine("activePlanes");
		
		GoodJobManager.Instance.hideMe();
		
		// Custom images never get a tutorial. Otherwise indices 0, 1 and 2 select tutorial steps
		// 0, 1 and 2.
		if(GlobalVar.Instance.customImages)
		{
			MoveManager.Instance.setTutoLevel(-1); // jamais de tutoriel
			tutoHand.hideTuto();
		}
		else
		{
			// affichage du tutoriel
			switch (GlobalVar.Instance.currentLoadedLevelIdx) {
				
			case 0:
				MoveManager.Instance.setTutoLevel(0); // deplacement d'un pion
				tutoHand.activateTuto();
				break;
			case 1: 
				MoveManager.Instance.setTutoLevel(1); // rotation d'un pion
				tutoHand.activateTuto();
				break;
			case 2: 
				MoveManager.Instance.setTutoLevel(2); // on désigne les pions verts comme source
				tutoHand.activateTuto();
				break;
			default: MoveManager.Instance.setTutoLevel(-1);tutoHand.hideTuto();break;
		}
		
		}
		
		// simple
		tutoHand.hideTuto();
		
		Invoke invokeScript=GameObject.Find("Managers").GetComponent<Invoke>();
		// The entry is read at key index+1, and a comma in it marks a multi-image level.
		string[] levels=LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx+1].ToString().Split(",".ToCharArray());
		if(levels.Length>1) {
			multiImage = true;
		} else {
			multiImage = false;
		}
		// For custom images neither the SVG nor the texture is loaded here, so invokeScript keeps
		// its current texture.
		if(!multiImage || GlobalVar.Instance.customImages) {
			int colorNum = UnityEngine.Random.Range(0,colorPool.Count);

			skyboxManager.SkyboxColor = col(255,118,118);
			if(GlobalVar.Instance.customImages) {
				
			} else {
					svgFile = "SVGFiles/"+LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx+1].ToString();
				invokeScript.SVGFile=(TextAsset)Resources.Load(svgFile,typeof(TextAsset));
				// Screens up to 1200 px tall render at 512x512, and taller ones at 768x768.
				if(Screen.height <= 500) {
					invokeScript.width=512;
					invokeScript.height=512;
				} else if(Screen.height <= 1200) { // 17:9
					invokeScript.width=512;
					invokeScript.height=512;
				} else {
					invokeScript.width=768;
					invokeScript.height=768;
				}

				invokeScript.ColorStart = colorPool[colorNum].FrontColor;
				invokeScript.LoadSVG();
			}
		} else {
			// The entries at keys index, index-1, index-2 and index-3 are each rendered at
			// 256x256. Each key must exist, because the Dictionary indexer throws otherwise.
			Texture2D tex = new Texture2D(512,512,TextureFormat.ARGB32,false);
			

			int colorNum = UnityEngine.Random.Range(0,colorPool.Count);
			skyboxManager.SkyboxColor = col(255,118,118);
			invokeScript.ColorStart = colorPool[colorNum].FrontColor;
			invokeScript.width=256;
			invokeScript.height=256;
			
			Texture2D tex1 = new Texture2D(256,256,TextureFormat.ARGB32,false);
			Destroy(tex1);
			tex1 = invokeScript.SVG2Texture2D(GlobalVar.loadFileToTxt("SVGFiles/"+LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx].ToString()));
			Texture2D tex2 = new Texture2D(256,256,TextureFormat.ARGB32,false);
			Destroy(tex2);
			tex2 = invokeScript.SVG2Texture2D(GlobalVar.loadFileToTxt("SVGFiles/"+LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx-1].ToString()));
			Texture2D tex3 = new Texture2D(256,256,TextureFormat.ARGB32,false);
			Destroy(tex3);
			tex3 = invokeScript.SVG2Texture2D(GlobalVar.loadFileToTxt("SVGFiles/"+LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx-2].ToString()));
			Texture2D tex4 = new Texture2D(256,256,TextureFormat.ARGB32,false);
			Destroy(tex4);
			tex4 = invokeScript.SVG2Texture2D(GlobalVar.loadFileToTxt("SVGFiles/"+LevelsManager.Instance.getLevels(GlobalVar.Instance.currentDifficulty)[GlobalVar.Instance.currentLoadedLevelIdx-3].ToString()));
			
			// SetPixels counts from the bottom-left corner, so tex1 fills the bottom-left quarter,
			// tex2 the bottom-right, tex3 the top-left and tex4 the top-right.
			tex.SetPixels(0,0,256,256,tex1.GetPixels());
			tex.SetPixels(256,0,256,256,tex2.GetPixels());
			tex.SetPixels(0,256,256,256,tex3.GetPixels());
			tex.SetPixels(256,256,256,256,tex4.GetPixels());
			
			tex.Apply();
			
			// The mosaic is copied into a new texture owned by invokeScript, so every working
			// texture can be destroyed on the next line.
			invokeScript.tex = new Texture2D(512,512,TextureFormat.ARGB32,false);
			invokeScript.tex.SetPixels(tex.GetPixels());
			invokeScript.tex.Apply();
			Destroy(tex); Destroy(tex1); Destroy(tex2); Destroy(tex3); Destroy(tex4);
		}
		
		// The blur runs on all three paths, including custom images.
		invokeScript.tex = BlurTexture.Apply(invokeScript.tex);
		
		BtnPauseBackground.color = invokeScript.ColorStart;
		BtnHintBackground.color = invokeScript.ColorStart;
		
		// The planes are built only after the texture is final, and MoveManager is reset after the
		// planes.
		planeManager.startOrRestartGame(false,multiImage,GlobalVar.Instance.currentDifficulty);
		
		MoveManager.Instance.StartOrRestartLevel();
		// The label is shown after 0.01 s. hideLblLevelNum sets gameAnimFinished after 3 s, and
		// Update waits for that before starting the timer.
		StartCoroutine("showLblLevelNumNow");
		StartCoroutine("hideLblLevelNum");
		hideGameUI();
		gameSetted=true;
		ScreenBreaker.Instance.createSceneBreak();

	}
	
	/// <summary>
	/// The game is paused automatically when sent to the background, but only while a level is
	/// running and no pause or hint dialog is already open.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if(pause && !finished && !isPaused && !(uiRootHint.gameObject.activeSelf))
			PauseGame();
	}
	
	private IEnumerator activePlanes() {
		yield return new WaitForSeconds(0.1f);
		PlaneManager3.Instance.container.SetActiveRecursively(true);
		PlaneManager3.Instance.container2.SetActiveRecursively(true);
		PlaneManager3.Instance.container3.SetActiveRecursively(true);
		PlaneManager3.Instance.container4.SetActiveRecursively(true);
		PlaneManager3.Instance.container5.SetActiveRecursively(true);
		PlaneManager3.Instance.container6.SetActiveRecursively(true);
		// The tutorial target stays visible only for indices 0 to 2.
		if (GlobalVar.Instance.currentLoadedLevelIdx>2) PlaneManager3.Instance.hideTutoTarget();
	}
	
	private IEnumerator hideLblLevelNum() {
		yield return new WaitForSeconds(3f);
		GlobalVar.Instance.gameAnimFinished = true;
		lblLevelNum.gameObject.SetActiveRecursively(false);
		bckLvlNum.gameObject.SetActiveRecursively(false);
		if (MoveManager.Instance.tutorialMode) tutoHand.activateTuto();
	}

	private IEnumerator showLblLevelNumNow() {
		yield return new WaitForSeconds(0.01f);
		lblLevelNum.gameObject.SetActiveRecursively(true);
		bckLvlNum.gameObject.SetActiveRecursively(true);
	}
	
	public void ActivateWinGlow() {
		GlowEffectWin=true;
		glowIntensityFactor=0;
		glowPositiveDirection=true;
	}
	
	/// <summary>
	/// Starts the clock: maxTime is 30, 60 or 90 s by difficulty, and the hint button appears only
	/// from index 3 on.
	/// </summary>
	private void displayUI() {
		starPercent=1f;
		currentTime=0;
		switch (GlobalVar.Instance.currentDifficulty) {
		case GlobalEnums.enumDifficulty.Easy	: maxTime=30;break; // 30s
		case GlobalEnums.enumDifficulty.Normal	: maxTime=60;break; // 60s
		case GlobalEnums.enumDifficulty.Hard	: maxTime=90;break; // 90s
		}
		
		finishedTime=0;
		finished=false;
		GlobalVar.Instance.gameIsReady=true;
		showGameUI();
		if (GlobalVar.Instance.currentLoadedLevelIdx>2) {
			HintButton.SetActive(true);
		} else {
			HintButton.SetActive(false);
		}
	}
	
	public void hideHintButton() { // called by the hint dialog when gived, to avoid to get several chanel for hints
		HintButton.SetActive(false);
	}
	
	/// <summary>
	/// Sets the glow iterations from the average fps. Below 5 fps nothing changes; below 24 gives
	/// 1, 24 to under 28 gives 2, and 28 or more gives 3. For example, 26 fps gives 2.
	/// </summary>
	void LateUpdate() {
		if(!GlobalVar.Instance.useGlowEffect) return;

		if(GlobalVar.Instance.useGlowEffect) {
			float fps = FPSCounter.Instance.getAvgFps();

			if(fps<5) {
				return;
			}

			if(fps<24) {
				Glow11Cam.settings.iterations = 1;
			} else if (fps>=28) {
				Glow11Cam.settings.iterations = 3;
			} else {
				Glow11Cam.settings.iterations = 2;
			}
		}
	}
	
	/// <summary>
	/// With the glow effect turned off, the iterations are pinned to 1.
	/// </summary>
	void GlowChangedState() {
		if(!GlobalVar.Instance.useGlowEffect) {
			Glow11Cam.settings.iterations = 1;
		}
	}
	
	void MMUSIAListOpen() {
		AdsManager.Hide();
		mmusiaIsOpen=true;
	}
	
	void MMUSIAListClose() {
		mmusiaIsOpen=false;
	}
	
	/// <summary>
	/// The Return key advances only after a win.
	/// </summary>
	void Update() {
		if(Input.GetKeyDown("return")) {
			if(finished) {
				NextLevel();
			}
		}
		// Escape is handled in priority order: ignored while the MMUSIA list is open, then it
		// closes the Facebook panels, then goes to the next level when finished, then closes the
		// hint dialog, then pauses.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(mmusiaIsOpen) return;
			if(FacebookManager.Instance!=null && FacebookManager.Instance.isActive) {
				FacebookManager.Instance.DisableAllPanel(true);
				return;
			} else if (finished) {
                Instance.NextLevel();
			} else if (Instance.uiRootHint.gameObject.activeSelf) {
                showGameUI(); hideHintDialog();
				return;
			} else {
				if (gameSetted) {
					Debug.Log ("pause game escape");
					PauseGame();
					return;
				}
			}
		}
		// This runs once per level, after setup and the level-number animation are both done.
		if(gameSetted && GlobalVar.Instance.gameAnimFinished && !finished && !gameStarted) {
			gameStarted=true;
			displayUI();
		}
		
		if(!finished && !isPaused) {
			currentTime += Time.deltaTime;
			// The clamp keeps starPercent between 0 and 0.999999. With maxTime 60 and currentTime
			// 20 it gives 0.667, which is 3 stars; from 60 s on it is 0, which is 0 stars.
			starPercent = 1f-Mathf.Clamp(currentTime/maxTime,0.000001f,1f);
            StarsInGame.fillAmount = getStarPercent();
		}
		
		if(GlowEffectWin) {
			// The flash sound plays once per win; loadOrRestartLevel clears glowSoundPlayed.
			if(!glowSoundPlayed) {
				AudioManager.Instance.playSound(GlobalEnums.enumSound.flash);
				glowSoundPlayed=true;
			}
			if(glowPositiveDirection) {
				// The glow rises at 15×widthFactor per second and falls at 15 per second. With
				// widthFactor 1 it goes from 0 to 5 in about 0.33 s and from 5 to 1 in about 0.27
				// s.
				glowIntensityFactor+=15f*widthFactor*Time.deltaTime;
				Glow11Cam.settings.boostStrength=glowIntensityFactor;
				if(glowIntensityFactor>=5) {
					glowPositiveDirection=false;
				}
			} else {
				glowIntensityFactor-=15f*Time.deltaTime;
				Glow11Cam.settings.boostStrength=glowIntensityFactor;
				if(glowIntensityFactor<=1) {
					Glow11Cam.settings.boostStrength=1f;
					GlowEffectWin=false;
				}
			}
		}
	}
	
	public void hideGameUI() {
		PauseBtnPanel.SetActiveRecursively(false);
	}
	
	public void showGameUI() {
		PauseBtnPanel.SetActiveRecursively(true);
	}
	
	public void GameWon() {
		StartCoroutine("GameWonThread");
	}
	
	/// <summary>
	/// Waits for the end of the frame, then shows the panel and gives the falling-star material the
	/// Invoke texture on this GameObject.
	/// </summary>
	private IEnumerator GameWonThread() {
		yield return new WaitForEndOfFrame();
		GoodJobManager.Instance.showMe();
		GoodjobFallingStarMaterial.mainTexture = GetComponent<Invoke>().tex;
		tmpParticles = (GameObject)Instantiate(particles);
		tmpParticles.GetComponent<ParticleSystem>().Play();
		hideGameUI();
	}
	
	/// <summary>
	/// Past maxLevelCount the index wraps to 0 and the CubeLevelSelector scene loads; otherwise the
	/// next level is built in place.
	/// </summary>
	public void NextLevel() {
		AdsManager.Hide();

		GlobalVar.Instance.currentLoadedLevelIdx += 1;
		if(GlobalVar.Instance.currentLoadedLevelIdx >= GlobalVar.Instance.maxLevelCount) {
			GlobalVar.Instance.currentLoadedLevelIdx=0;
            Application.LoadLevel("CubeLevelSelector");
		} else {
			loadOrRestartLevel();
		}
	}
	
	public void switchPause() {
		if(isPaused) ResumeGame();
		else PauseGame();
	}

	public void PauseGame() {
		// The guard stops a second pause UI from being created while one is open.
		if(isPaused) return;
		isPaused = true;
		pauseController.activatePause = true;

		// Each pause makes a new pause UI; ResumeGame destroys it, and loadOrRestartLevel resumes
		// a pause left open.
		UIPause = ((GameObject)Instantiate(prefabUIPause)).GetComponent<UIRoot>();
	}
	
	public void ResumeGame() {
		isPaused = false;
		pauseController.activatePause = false;
		// Expects UIPause to hold the instance made by PauseGame.
		Destroy(UIPause.gameObject);
	}

	public void showHintDialog() {
		uiRootHint.gameObject.SetActiveRecursively(true);
		uiRootHint.showRightPanel();
	}
	
	public void hideHintDialog() {
		uiRootHint.gameObject.SetActiveRecursively(false);
	}
	
	public void playMusic() {
		if(GlobalVar.Instance.musicActivated)
			AudioManager.Instance.playMusic(GlobalEnums.enumMusic.inGameBGM);
	}
	
	public float getStarPercent() {
		return starPercent;
	}
	
	/// <summary>
	/// Above 0.66 gives 3 stars, above 0.33 gives 2, at least 0.000001 gives 1, and 0 (time ran
	/// out) gives 0.
	/// </summary>
	public int getStarsLevel() {
		if(getStarPercent()>0.66f) 	return 3;
		if(getStarPercent()>0.33f) 	return 2;
		if(getStarPercent()>=0.000001f) return 1;
		return 0;
	}
	
	private void enableGlow() {
		// Glow is enabled only when getAndroidSDKVersion reports 18 or more.
		if(AndroidPlugin.Core.getAndroidSDKVersion() >= 18) {
			Glow11Cam.enabled=true;
		} else {
			Glow11Cam.enabled=false;
		}
	}
	
	private void disabelGlow() {
		Glow11Cam.enabled=false;
	}
	

}
