/*
 * Services panel that mirrors the sign-in state. Each time it is enabled, it asks the plugin
 * whether the player is signed in and passes the answer to changeState. changeState turns the
 * shared login button into sign-out or sign-in, shows the matching label, and greys the
 * achievements and leaderboard labels when signed out.
 */
using UnityEngine;

public class UIHomeGameCenter : MonoBehaviour
{
  public GameObject loginBtn;
  public GameObject loginAchievements;
  public GameObject loginLeaderboard;
  public GameObject lblLogin;
  public GameObject lblLogout;
  public UILabel lblAchievements;
  public UILabel lblLeaderboard;
  /// <summary>
  /// Text and outline colours for the achievement and leaderboard labels, split between signed in
  /// and signed out.
  /// </summary>
  private Color colorEffectEnable = new Color (200f/255f, 112f/255f, 0);
  private Color colorEffectDisable = new Color (51f/255f, 51f/255f, 51f/255f);
  private Color colorDisable = new Color (120f/255f, 120f/255f, 120f/255f);

  void Awake()
  {
    
  }

  void Start(){
  }

  private void OnEnable(){
    
    // Runs on every enable, so the state is refreshed each time switchDisplay shows this panel.
    changeState(AndroidPlugin.GameServices.isSignedIn());
  }

  public void changeState(bool connected)
  {
    if (connected){
      // Rewriting buttonType makes the same HomeButtonBase sign out on its next click; the other
      // branch makes it sign in.
      loginBtn.GetComponent<HomeButtonBase>().buttonType = GlobalEnums.enumHomeButtonType.GameCenterSignOut;
      lblLogout.SetActive(true);
      lblLogin.SetActive(false);
      lblAchievements.color = Color.white;
      lblLeaderboard.color = Color.white;
      lblAchievements.effectColor = colorEffectEnable;
      lblLeaderboard.effectColor = colorEffectEnable;
    } else {
      loginBtn.GetComponent<HomeButtonBase>().buttonType = GlobalEnums.enumHomeButtonType.GameCenterSignIn;
      lblLogout.SetActive(false);
      lblLogin.SetActive(true);
      
      lblAchievements.color = colorDisable;
      lblLeaderboard.color = colorDisable;
      lblAchievements.effectColor = colorEffectDisable;
      lblLeaderboard.effectColor = colorEffectDisable;
    }
  }
}
