/*
 * Shared click handler for the home, settings and online-services buttons. The buttonType field
 * picks one branch of OnClick, which loads a scene, sets HomeManagerBase.PanelToDisplay and calls
 * switchDisplay, flips a GlobalVar preference, or calls the plugin bridge and records a tracking
 * event. Toggle buttons keep their ON/OFF texture in step with GlobalVar by calling
 * setButtonBackground in Start and again after each flip. UIHomeGameCenter rewrites buttonType at
 * runtime, so one button object can act as sign-in or sign-out.
 */
using UnityEngine;

public class HomeButtonBase : MonoBehaviour {

  /// <summary>
  /// Picks both the OnClick branch and whether setButtonBackground changes anything; it can change
  /// while the game runs.
  /// </summary>
  public GlobalEnums.enumHomeButtonType buttonType;

  /// <summary>
  /// Used only by the sound, music and glow toggle types.
  /// </summary>
  public Texture2D textureON;
  public Texture2D textureOFF;
  public UITexture btnUITexture;

	// Use this for initialization
	void Start () {
    // Draws the stored preference before any click, so the toggle starts in the right state.
    setButtonBackground();
	}

  void OnClick(){
    switch (buttonType){
    case GlobalEnums.enumHomeButtonType.Play:
    {
      Application.LoadLevel ("CubeLevelSelector");
      break;
    }
    case GlobalEnums.enumHomeButtonType.MoreGames:
    {
      PluginScript.Instance.showMoreGames();
      PluginScript.Instance.track("Home/MoreGamesButton");
      GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.MoreGamesButton,1);
      break;
    }
    case GlobalEnums.enumHomeButtonType.Facebook:
    {
      PluginScript.Instance.showMagmaFacebook();
      GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.FacebookButton,1);
      PluginScript.Instance.track("Home/FaceBookButton");
      break;
    }
    case GlobalEnums.enumHomeButtonType.MMUSIANews:
    {
      PluginScript.Instance.showNews();
      PluginScript.Instance.track("Home/NewsButton");
      break;
    }
    case GlobalEnums.enumHomeButtonType.ShareButton:
    {
      // Fills %1s with the translated app name and %2s with the store link in the message; the
      // subject and the title get only the app name.
      string appName = TextManager.translate["app_name"];
      string googlePlayLink = PluginScript.Instance.googlshare;
      string minipage = PluginScript.Instance.minipage;
      
      string text = TextManager.translate["res_share"];
      text = text.Replace("%1s", appName);
      text = text.Replace("%2s", googlePlayLink);
      
      PluginScript.Instance.share(text,TextManager.translate["share_subject"].Replace("%1s", appName),TextManager.translate["share_title"].Replace("%1s", appName),minipage);
      GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.ShareButton,1);
      PluginScript.Instance.track("Home/ShareButton");
      break;
    }
    case GlobalEnums.enumHomeButtonType.QuitYes:
    {
      PluginScript.Instance.track("Home/Quit/Yes");
      Application.Quit();
      break;
    }
    case GlobalEnums.enumHomeButtonType.QuitNo:
    {
      // PanelToDisplay must be set before switchDisplay, whose coroutine reads it only after a
      // short delay.
      HomeManagerBase.Instance.PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Home;
      HomeManagerBase.Instance.switchDisplay();
      PluginScript.Instance.track("Home/Quit/No");
      break;
    }
    case GlobalEnums.enumHomeButtonType.BackHomeFromLevels:
    {
      Application.LoadLevel("Home");
      PluginScript.Instance.track("Home");
      break;
    }
    case GlobalEnums.enumHomeButtonType.NextLevels:
    {
      HomeLevelSelectorManager.Instance.nextPanel();
      break;
    }
    case GlobalEnums.enumHomeButtonType.PreviousLevels:
    {
      HomeLevelSelectorManager.Instance.previousPanel();
      break;
    }
    case GlobalEnums.enumHomeButtonType.BackHome:
    {
      HomeManagerBase.Instance.PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Home;
      HomeManagerBase.Instance.switchDisplay();
      break;
    }
    case GlobalEnums.enumHomeButtonType.Settings:
    {
      HomeManagerBase.Instance.PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Settings;
      HomeManagerBase.Instance.switchDisplay();
      PluginScript.Instance.track("Home/Settings");
      break;
    }
    case GlobalEnums.enumHomeButtonType.CloseSettings:
    {
      HomeManagerBase.Instance.PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Home;
      HomeManagerBase.Instance.switchDisplay();
      PluginScript.Instance.track("Home/Settings/Close");
      break;
    }
    case GlobalEnums.enumHomeButtonType.SoundSwitch:
    {
      GlobalVar.Instance.switchSound();
	    // Redrawn after the flip so the texture shows the new value.
	    setButtonBackground();
      break;
    }
    case GlobalEnums.enumHomeButtonType.MusicSwitch:
    {
      GlobalVar.Instance.switchMusic();
	    setButtonBackground();
      // Starts or stops the home music to match the new music flag.
      playMusic();
      break;
    }
    case GlobalEnums.enumHomeButtonType.GlowSwitch:
    {
      GlobalVar.Instance.switchGlow();
	    setButtonBackground();
      playMusic();

      // Sends GlowChangedState to every active GameObject in the scene. DontRequireReceiver stops
      // objects that lack that method from raising an error.
      GameObject[] OList = (GameObject[])FindObjectsOfType (typeof (GameObject));
      for(var i = 0; i < OList.Length; i++)
        OList[i].SendMessage("GlowChangedState", SendMessageOptions.DontRequireReceiver);
      break;
    }
    case GlobalEnums.enumHomeButtonType.Newsletter:
    {
      OpenNewsletter();
	  break;
    }
    case GlobalEnums.enumHomeButtonType.GameCenter:
    {
      break;
    }
    case GlobalEnums.enumHomeButtonType.GameCenterServices:
    {
      HomeManagerBase.Instance.PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.GameCenter;
      HomeManagerBase.Instance.switchDisplay();
      PluginScript.Instance.track("Home/GameCenterServices");
      break;
    }
    case GlobalEnums.enumHomeButtonType.GameCenterAchievements: 
    {
      // When not signed in, this click only starts sign-in; the achievements are not shown until a
      // later click.
      if (AndroidPlugin.GameServices.isSignedIn()){
        PluginScript.Instance.showAchievements();
      } else {
        AndroidPlugin.GameServices.signIn();
      }
      break;
    }
    case GlobalEnums.enumHomeButtonType.GameCenterLeaderBoards: 
    {
      if (AndroidPlugin.GameServices.isSignedIn()){
        PluginScript.Instance.showLeaderboards();
      } else {
        AndroidPlugin.GameServices.signIn();
      }
      break;
    }
    case GlobalEnums.enumHomeButtonType.GameCenterSignOut: 
    {
      AndroidPlugin.GameServices.signOut();
      // Refreshes the services panel at once as signed out, without waiting for it to be enabled
      // again.
      HomeManagerBase.Instance.UIRootGameCenter.GetComponent<UIHomeGameCenter>().changeState(false);
      break;
    }
    case GlobalEnums.enumHomeButtonType.GameCenterSignIn: 
    {
      // Records on HomeManagerBase that sign-in was asked for from this button.
      HomeManagerBase.Instance.GoogleSignInAsked = true;
      AndroidPlugin.GameServices.signIn();
      break;
    }
    case GlobalEnums.enumHomeButtonType.ClearProgression:
    {
      HomeManagerBase.Instance.PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.SettingsConfirmReset;
      HomeManagerBase.Instance.switchDisplay();
      PluginScript.Instance.track("Home/Settings/ResetGame");
      break;
    }
    case GlobalEnums.enumHomeButtonType.SettingsConfirmResetYES:
    {
      // Progression is reset, then the AudioManager object is destroyed at once and scene 0 is
      // loaded, so the game starts again from its first scene without the old audio object.
      GlobalVar.Instance.resetProgression();
      HomeManagerBase.Instance.PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Settings;
      HomeManagerBase.Instance.switchDisplay();
      PluginScript.Instance.track("Home/Settings/ResetGame/YES");
      DestroyImmediate(AudioManager.Instance.gameObject);
      Application.LoadLevel(0);
      break;
    }
    case GlobalEnums.enumHomeButtonType.SettingsConfirmResetNO:
    {
      HomeManagerBase.Instance.PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Settings;
      HomeManagerBase.Instance.switchDisplay();
      PluginScript.Instance.track("Home/Settings/ResetGame/NO");
      break;
    }
    
    case GlobalEnums.enumHomeButtonType.privacypolicy:
    {
      Application.OpenURL("http://www.studio.example/privacypolicy/");
      break;
    }

    default:
      break;
    }
  } //fin onclick

  
  /// <summary>
  /// Each toggle type reads its own GlobalVar flag; every other type leaves the texture as it is.
  /// </summary>
  public void setButtonBackground(){
    if (buttonType == GlobalEnums.enumHomeButtonType.SoundSwitch){
      if (GlobalVar.Instance.soundActivated){
        btnUITexture.mainTexture = textureON;
      } else {
        btnUITexture.mainTexture = textureOFF;
      }
    }
    if (buttonType == GlobalEnums.enumHomeButtonType.MusicSwitch){
      if (GlobalVar.Instance.musicActivated){
        btnUITexture.mainTexture = textureON;
      } else {
        btnUITexture.mainTexture = textureOFF;
      }
    }
    if (buttonType == GlobalEnums.enumHomeButtonType.GlowSwitch){
      if (GlobalVar.Instance.useGlowEffect){
        btnUITexture.mainTexture = textureON;
      } else {
        btnUITexture.mainTexture = textureOFF;
      }
    }
  }
  
  /// <summary>
  /// Called after the music and glow toggles so the home music follows the music flag.
  /// </summary>
  public void playMusic(){
    if (GlobalVar.Instance.musicActivated){
      AudioManager.Instance.playMusic(GlobalEnums.enumMusic.homeBGM);
    } else {
      AudioManager.Instance.stopMusic();
    }
  }

  /// <summary>
  /// The link uses only the last dot-separated part of the package name. For "a.b.game" the source
  /// is "game"; with no dot, LastIndexOf gives -1 and the whole name is used.
  /// </summary>
  private void OpenNewsletter(){
    string packageName = PluginScript.Instance.getPName();
	  string url = "http://m.studio.example/redir.aspx?quid=nl&os=Android&source=" + packageName.Substring(packageName.LastIndexOf(".") + 1);
    Application.OpenURL(url);
  }
}
