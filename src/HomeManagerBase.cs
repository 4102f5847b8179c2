/*
 * Singleton controller of the home screen. It shows one UI root at a time according to
 * PanelToDisplay, treats the back key as a step back through those panels, and turns six
 * decorative containers through a timed loop each frame. Buttons set PanelToDisplay and then call
 * switchDisplay, which applies the change after a short coroutine delay. Start sets up the
 * background through PlaneManager3 and runs first-launch work once, guarded by a static flag on
 * GlobalVar.
 */
using UnityEngine;
using System.Collections;

public class HomeManagerBase : MonoBehaviour
{
  /// <summary>
  /// switchDisplay leaves exactly one of these roots active for each panel value it handles.
  /// </summary>
  public UIRoot UIRootHome;
  public UIRoot UIRootQuit;
  public UIRoot UIRootSettings;
  public UIRoot UIRootGameCenter;
  
  /// <summary>
  /// Both live under the settings root; which one is active tells the settings view apart from the
  /// reset confirmation.
  /// </summary>
  public UIPanel PanelSettings;
  public UIPanel PanelConfirmResetGame;
  
  public GameObject LogoMain;
  /// <summary>
  /// Update turns container n to n times the base angle, so container 3 moves three times as far as
  /// container 1.
  /// </summary>
  public GameObject container1;
  public GameObject container2;
  public GameObject container3;
  public GameObject container4;
  public GameObject container5;
  public GameObject container6;

  public GameObject homeButtonNews;
  public GameObject homeButtonShare;
  public GameObject homeButtonNewsletter;
  public GameObject homeButtonGameCenter;
  public GameObject homeButtonGooglePlayServices;
  public GameObject homeButtonSettings;
  public GameObject homeButtonFacebook;
  
  public GlobalEnums.enumHomeLayer currentLayer;
  public GlobalEnums.enumHomePanelToDisplay PanelToDisplay;
  /// <summary>
  /// Fetched from the main camera in Awake when it is not already set.
  /// </summary>
  private Glow11.Glow11 glowCam;
  
  /// <summary>
  /// Public so HomeButtonBase can set it, but kept out of the inspector.
  /// </summary>
  [HideInInspector]
  public bool GoogleSignInAsked = false;

  private static HomeManagerBase instance = null;
  public static HomeManagerBase Instance {
    get { return instance; }
  }
  
  void Awake(){
    // If another instance is already registered, this component and its object are destroyed and
    // the rest of Awake does not run.
    if (instance != null && instance != this) {
      Destroy (this);
      Destroy(this.gameObject);
      return;
    } else {
      instance = this;
    }
    // Runs in Awake, before any Start, so the music call in Start and the toggle buttons' Start
    // see the stored preferences.
    GlobalVar.Instance.loadSoundAndMusicPref();
    if (glowCam == null) {
      glowCam = Camera.main.GetComponent<Glow11.Glow11>();
    }
  }
  
  // Use this for initialization
  void Start()
  {
    // The game-center button is always hidden; the services button shows only when IsAmazon
    // returns false.
    homeButtonGameCenter.SetActive(false);
    homeButtonGooglePlayServices.SetActive(!AndroidPlugin.Core.IsAmazon());
    AdsManager.Hide();
    // Shows the panel given by the PanelToDisplay value set in the inspector.
    switchDisplay ();
    
    this.GetComponent<Invoke>().LoadSVG();
    
    // The difficulty is forced to Normal only for startOrRestartGame, then set back to the saved
    // last difficulty.
    GlobalVar.Instance.currentDifficulty = GlobalEnums.enumDifficulty.Normal;
    PlaneManager3.Instance.startOrRestartGame(true);
    GlobalVar.Instance.currentDifficulty = GlobalVar.Instance.getLastDifficulty();
    // SetActiveRecursively activates each container together with all its children.
    PlaneManager3.Instance.container.SetActiveRecursively(true);
    PlaneManager3.Instance.container2.SetActiveRecursively(true);
    PlaneManager3.Instance.container3.SetActiveRecursively(true);
    PlaneManager3.Instance.container4.SetActiveRecursively(true);
    PlaneManager3.Instance.container5.SetActiveRecursively(true);
    PlaneManager3.Instance.container6.SetActiveRecursively(true);

    AudioManager.Instance.playMusic(GlobalEnums.enumMusic.homeBGM);
    
    //LANCEMENT DES FONCTIONS PRINCIPALES SEULEMENT SI C'EST LA PREMIERE FOIS QUE L'ON ARRIVE SUR LA PAGE HOME
    if (!GlobalVar.firstLaunch) {
      GlobalVar.firstLaunch = true;
      
      //IL Y A SIGN IN SEULEMENT UNE FOIS, ET SEULEMENT SI ON EST PAS SUR AMAZON
      if (PlayerPrefs.GetInt ("autoLogin", 0) == 0 && !AndroidPlugin.Core.IsAmazon()){
        AndroidPlugin.GameServices.signIn();
        PlayerPrefs.SetInt("autoLogin", 1);
        PlayerPrefs.Save();
      }
      
      PluginScript.Instance.startAsk4Rate();
      PluginScript.Instance.showPromo();
      PluginScript.Instance.track("Home/Start");
    }
  }
  /// <summary>
  /// While true, the back key is ignored; ZALRIVIAListOpen sets it and also hides ads.
  /// </summary>
  public bool zalriviaIsOpen = false;
  void ZALRIVIAListOpen ()
  {
    AdsManager.Hide();
    zalriviaIsOpen = true;
  }
  void ZALRIVIAListClose ()
  {
    zalriviaIsOpen = false;
  }
  
  /// <summary>
  /// Back key order: ignored while zalriviaIsOpen is true, then closes FacebookManager panels if it
  /// is active, then steps back. Home goes to Quit, Quit to Home, Settings to Home, reset
  /// confirmation to Settings, GameCenter to Home.
  /// </summary>
  void Update(){
    //gestion du bouton back
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      if (zalriviaIsOpen ){
        return;
      }
      if (FacebookManager.Instance != null && FacebookManager.Instance.isActive) {
        FacebookManager.Instance.DisableAllPanel(true);
        return;
      } else if (PanelToDisplay == GlobalEnums.enumHomePanelToDisplay.Home){
        PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Quit;
        switchDisplay();
        return;
      } else if (PanelToDisplay == GlobalEnums.enumHomePanelToDisplay.Quit){
        PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Home;
        switchDisplay();
        return;
      } else if (PanelToDisplay == GlobalEnums.enumHomePanelToDisplay.Settings){
        PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Home;
        switchDisplay();
        return;
      } else if (PanelToDisplay == GlobalEnums.enumHomePanelToDisplay.SettingsConfirmReset){
        PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Settings;
        switchDisplay();
        return;
      } else if (PanelToDisplay == GlobalEnums.enumHomePanelToDisplay.GameCenter){
        PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.Home;
        switchDisplay();
        return;
      }
    }
    
    // Animation cycle: left sweeps the base angle from 0 to 360 degrees about Y, backFromLeft from
    // 0 to -360, and wait pauses before left starts again.
    switch(dir){
    case enumDirection.left:
      // The speed ramps up: factorCoef grows by 0.0001 each frame and progress grows by factorCoef
      // times deltaTime. At 60 fps the progress reaches 1 after about 1100 frames, roughly 18
      // seconds.
      factorRotation = factorRotation + (factorCoef * Time.deltaTime);
      factorCoef = factorCoef + 0.0001f;
      // Vector3.Lerp clamps its factor, so the sweep ends at exactly 360, a whole turn for every
      // multiple. At a factor of 0.5, container1 is at 180 and container2 at 360.
      Vector3 rotationLERP = Vector3.Lerp(new Vector3(0,0,0), new Vector3(0,360,0), factorRotation);
      container1.transform.localRotation = Quaternion.Euler(rotationLERP);
      container2.transform.localRotation = Quaternion.Euler(rotationLERP * 2f);
      container3.transform.localRotation = Quaternion.Euler(rotationLERP * 3f);
      container4.transform.localRotation = Quaternion.Euler(rotationLERP * 4f);
      container5.transform.localRotation = Quaternion.Euler(rotationLERP * 5f);
      container6.transform.localRotation = Quaternion.Euler(rotationLERP * 6f);
      // Resetting both values makes the next phase start slowly again from 0.
      if (factorRotation >= 1.0f){
        dir = enumDirection.backFromLeft;
        factorCoef = 0.0001f;
        factorRotation = 0.0f;
      }
      break;
    case enumDirection.backFromLeft:
      factorRotation = factorRotation + (factorCoef * Time.deltaTime);
      factorCoef = factorCoef + 0.0001f;
      // localRotation is set outright, and -360 faces the same way as the 360 where left ended, so
      // the change of phase shows no jump.
      rotationLERP = Vector3.Lerp(new Vector3(0,0,0), new Vector3(0,-360,0), factorRotation);
      container1.transform.localRotation = Quaternion.Euler(rotationLERP);
      container2.transform.localRotation = Quaternion.Euler(rotationLERP * 2f);
      container3.transform.localRotation = Quaternion.Euler(rotationLERP * 3f);
      container4.transform.localRotation = Quaternion.Euler(rotationLERP * 4f);
      container5.transform.localRotation = Quaternion.Euler(rotationLERP * 5f);
      container6.transform.localRotation = Quaternion.Euler(rotationLERP * 6f);
      if (factorRotation > 1.0f){
        dir = enumDirection.wait;
        factorCoef = 0.0001f;
        factorRotation = 0.0f;
      }
      break;

    case enumDirection.wait:
      // A fixed rate of 0.5 per second makes the pause last about two seconds.
      factorRotation = factorRotation + 0.5f * Time.deltaTime;
      if (factorRotation > 1.0f){
        dir = enumDirection.left;
        factorCoef = 0.0001f;
        factorRotation = 0.0f;
      }
      break;
      
    case enumDirection.right:
      // Rotate adds this many degrees on top of the current rotation every frame instead of
      // setting it. The step grows with factorRotation, up to -0.3 degrees per frame at 1.
      factorRotation = factorRotation + 0.1f * Time.deltaTime;
      rotationLERP = Vector3.Lerp(new Vector3(0,0,0), new Vector3(0,-0.3f,0), factorRotation);
      container1.transform.Rotate(rotationLERP);
      container2.transform.Rotate(rotationLERP * 2f);
      container3.transform.Rotate(rotationLERP * 3f);
      container4.transform.Rotate(rotationLERP * 4f);
      container5.transform.Rotate(rotationLERP * 5f);
      container6.transform.Rotate(rotationLERP * 6f);
      if (factorRotation >= 1.0f){
        dir = enumDirection.backFromRight;
      }
      break;
    case enumDirection.backFromRight:
      // Counts the factor back down while applying the negated steps, so this phase undoes what
      // the right phase turned.
      factorRotation = factorRotation - 0.1f * Time.deltaTime;
      rotationLERP = Vector3.Lerp(new Vector3(0,0,0), new Vector3(0,-0.3f,0), factorRotation);
      container1.transform.Rotate(-rotationLERP);
      container2.transform.Rotate(-rotationLERP * 2f);
      container3.transform.Rotate(-rotationLERP * 3f);
      container4.transform.Rotate(-rotationLERP * 4f);
      container5.transform.Rotate(-rotationLERP * 5f);
      container6.transform.Rotate(-rotationLERP * 6f);
      // Moves to left without resetting factorCoef or factorRotation, which is then slightly below
      // 0.
      if (factorRotation < 0.0f){
        dir = enumDirection.left;
      }
      break;
    }
  }
  
  /// <summary>
  /// These values are shared by every phase of the animation; each phase change resets or keeps
  /// them as described above.
  /// </summary>
  public float factorCoef = 0.0001f;
  public float factorRotation = 0.0f;
  public bool rotationForward = true;
  
  enum enumDirection { wait,left,backFromLeft,right,backFromRight};
  enumDirection dir = enumDirection.left;
  
  /// <summary>
  /// A second call before the first coroutine finishes starts another run. Each run reads
  /// PanelToDisplay only when its wait ends, so the latest value is applied.
  /// </summary>
  public void switchDisplay()
  {    
    StartCoroutine("switchDisplayThread");
  }
  
  private IEnumerator switchDisplayThread()
  {
    // Waits about 0.01 seconds and then for the end of a frame before reading PanelToDisplay, so
    // the change happens after the click handler has returned.
    yield return new WaitForSeconds(0.01f);
    yield return new WaitForEndOfFrame();
    switch (PanelToDisplay)
    {
    case GlobalEnums.enumHomePanelToDisplay.Home:
      NGUITools.SetActive(this.UIRootHome.gameObject, true);
      NGUITools.SetActive(LogoMain, true);
      NGUITools.SetActive(this.UIRootQuit.gameObject, false);
      NGUITools.SetActive(this.UIRootSettings.gameObject, false);
      NGUITools.SetActive(this.UIRootGameCenter.gameObject, false);
      break;
    case GlobalEnums.enumHomePanelToDisplay.Quit:
      NGUITools.SetActive(this.UIRootHome.gameObject, false);
      NGUITools.SetActive(LogoMain, false);
      NGUITools.SetActive(this.UIRootSettings.gameObject, false);
      NGUITools.SetActive(this.UIRootQuit.gameObject, true);
      NGUITools.SetActive(this.UIRootGameCenter.gameObject, false);
      break;
    case GlobalEnums.enumHomePanelToDisplay.Settings:
      NGUITools.SetActive(this.UIRootHome.gameObject, false);
      NGUITools.SetActive(LogoMain, false);
      NGUITools.SetActive(this.UIRootSettings.gameObject, true);
      // Settings and reset confirmation share the settings root; only the inner panel differs.
      NGUITools.SetActive(this.PanelSettings.gameObject, true);
      NGUITools.SetActive(this.PanelConfirmResetGame.gameObject, false);
      NGUITools.SetActive(this.UIRootQuit.gameObject, false);
      NGUITools.SetActive(this.UIRootGameCenter.gameObject, false);
      break;
    case GlobalEnums.enumHomePanelToDisplay.SettingsConfirmReset:
      NGUITools.SetActive(this.UIRootHome.gameObject, false);
      NGUITools.SetActive(LogoMain, false);
      NGUITools.SetActive(this.UIRootSettings.gameObject, true);
      NGUITools.SetActive(this.PanelSettings.gameObject, false);
      NGUITools.SetActive(this.PanelConfirmResetGame.gameObject, true);
      NGUITools.SetActive(this.UIRootQuit.gameObject, false);
      NGUITools.SetActive(this.UIRootGameCenter.gameObject, false);
      break;
    case GlobalEnums.enumHomePanelToDisplay.GameCenter:
      NGUITools.SetActive(this.UIRootHome.gameObject, false);
      NGUITools.SetActive(LogoMain, false);
      NGUITools.SetActive(this.UIRootSettings.gameObject, false);
      NGUITools.SetActive(this.UIRootQuit.gameObject, false);
      NGUITools.SetActive(this.UIRootGameCenter.gameObject, true);
      break;
    // Any other panel value leaves every root as it was.
    default:
      break;
    }
  }
}
