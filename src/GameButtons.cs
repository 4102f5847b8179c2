/*
 * Handles clicks on the in-game and result-screen buttons, each configured by buttonType in the
 * inspector. Most actions go to GameManager when it exists and to SquareGameManager otherwise, so
 * the same component works in both level types. Scene changes record the target in
 * GlobalVar.sceneToLoad and then load the Loading scene. The sound and music toggles refresh their
 * own texture through setSoundButton, which Start also calls.
 */
using UnityEngine;

public class GameButtons : MonoBehaviour {
	public UITexture btnUITexture;
	public Texture2D textureON;
	public Texture2D textureOFF;
	public GlobalEnums.enumGameButtonType buttonType;

	// Use this for initialization
	void Start () {
		// For a music toggle, this also starts or stops the in-game music as soon as the button
		// starts.
		setSoundButton();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		switch(buttonType){
			case GlobalEnums.enumGameButtonType.GoodJobRetry:
				if (GameManager.Instance) GameManager.Instance.loadOrRestartLevel();
				else SquareGameManager.Instance.loadOrRestartLevel();
				break;
			case GlobalEnums.enumGameButtonType.GoodJobNext:
				if (GameManager.Instance) GameManager.Instance.NextLevel();
				else SquareGameManager.Instance.NextLevel();
				break;
			case GlobalEnums.enumGameButtonType.GoodJobMenu:
				AdsManager.Hide();
				GlobalVar.Instance.sceneToLoad = "CubeLevelSelector";
				Application.LoadLevel("Loading");
				break;
			case GlobalEnums.enumGameButtonType.Pause:
				if (GameManager.Instance) GameManager.Instance.PauseGame();
				else SquareGameManager.Instance.PauseGame();
				break;
			case GlobalEnums.enumGameButtonType.Hint:
				// The hint dialog replaces the game UI until UseHintYes or UseHintNo shows the UI
				// again.
				if (GameManager.Instance) { GameManager.Instance.showHintDialog(); GameManager.Instance.hideGameUI(); }
				else { SquareGameManager.Instance.showHintDialog(); SquareGameManager.Instance.hideGameUI(); }
				break;
			case GlobalEnums.enumGameButtonType.Resume:
				if (GameManager.Instance) { GameManager.Instance.ResumeGame(); GameManager.Instance.playMusic(); }
				else { SquareGameManager.Instance.ResumeGame(); SquareGameManager.Instance.playMusic(); }
				break;
			case GlobalEnums.enumGameButtonType.BackToLevels:
				if (GameManager.Instance) GameManager.Instance.ResumeGame();
				else SquareGameManager.Instance.ResumeGame();
				GlobalVar.Instance.sceneToLoad = "CubeLevelSelector";
				Application.LoadLevel("Loading");
				break;
			case GlobalEnums.enumGameButtonType.BackToHome:
				if (GameManager.Instance) GameManager.Instance.ResumeGame();
				else SquareGameManager.Instance.ResumeGame();
				GlobalVar.Instance.sceneToLoad = "Home";
				Application.LoadLevel("Loading");
				break;
			case GlobalEnums.enumGameButtonType.OtherGames:
				PluginScript.Instance.showOtherGames();
				PluginScript.Instance.track("Game/OtherGamesButton");
				break;
			// The hint is granted when HintManager allows a new one or this level already received
			// one, so a level whose hint was already given can show it again. The dialog is closed
			// either way.
			case GlobalEnums.enumGameButtonType.UseHintYes:
				if (GameManager.Instance) GameManager.Instance.showGameUI();
				else SquareGameManager.Instance.showGameUI();
				if( HintManager.Instance.CanGetHint() 
				   || HintManager.Instance.isAlreadyGivenHint(GlobalVar.Instance.currentLoadedLevelIdx)){

					HintManager.Instance.addHint(GlobalVar.Instance.currentLoadedLevelIdx);
					if (GameManager.Instance) { GameManager.Instance.tutoHand.activateTuto(); GameManager.Instance.hideHintButton(); }
					else { SquareGameManager.Instance.tutoHand.activateTuto(); SquareGameManager.Instance.hideHintButton(); }
				}

				if (GameManager.Instance) GameManager.Instance.hideHintDialog();
				else SquareGameManager.Instance.hideHintDialog();
				break;
			case GlobalEnums.enumGameButtonType.UseHintNo:
				if (GameManager.Instance) { GameManager.Instance.hideHintDialog(); GameManager.Instance.showGameUI(); }
				else { SquareGameManager.Instance.hideHintDialog(); SquareGameManager.Instance.showGameUI(); }
				break;
			// The flag in GlobalVar is flipped first so that setSoundButton reads the new value.
			case GlobalEnums.enumGameButtonType.SoundSwitch:
				GlobalVar.Instance.switchSound();
				setSoundButton();
				break;
			case GlobalEnums.enumGameButtonType.MusicSwitch:
				GlobalVar.Instance.switchMusic();
				setSoundButton();
				break;
			case GlobalEnums.enumGameButtonType.GetUnlimitedHints:
				LevelsManager.Instance.RequestPurchaseAllHints();
				break;
		}
	}

	/// <summary>
	/// Only toggle buttons react here; other types pass both checks untouched. Turning music on
	/// calls playMusic, which asks AudioManager for inGameBGM, and turning it off clears the clip.
	/// </summary>
	public void setSoundButton(){
		if(buttonType == GlobalEnums.enumGameButtonType.SoundSwitch){
			if(GlobalVar.Instance.soundActivated){
				btnUITexture.mainTexture = textureON;
			}else{
				btnUITexture.mainTexture = textureOFF;
			}
		}
		if(buttonType == GlobalEnums.enumGameButtonType.MusicSwitch){
			if(GlobalVar.Instance.musicActivated){
				btnUITexture.mainTexture = textureON;
				playMusic();
			}else{
				btnUITexture.mainTexture = textureOFF;
				AudioManager.Instance.stopMusic();
			}
		}
	}

	/// <summary>
	/// Always requests the in-game track, whatever screen the button sits on.
	/// </summary>
	public void playMusic(){
		if(GlobalVar.Instance.musicActivated){
			Debug.Log("Play Music");
			AudioManager.Instance.playMusic(GlobalEnums.enumMusic.inGameBGM);
		}
	}
}
