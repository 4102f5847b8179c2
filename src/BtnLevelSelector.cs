/*
 * Level-select button whose public fields must be filled before Start, which reads them once to
 * draw the number, the lock or the star sprite. A click on an unlocked, enabled button stores the
 * chosen level and difficulty in GlobalVar and leaves for the loading scene; any other click only
 * plays the refusal sound.
 */
using UnityEngine;

public class BtnLevelSelector : MonoBehaviour
{
  public UILabel labelLevelNum;
  public UISprite backGround;
  public UISprite imgStars;
  public UISprite imgLock;
  
  /// <summary>
  /// One-based: a value of 5 becomes stored level index 4 on click.
  /// </summary>
  public int levelNum = -1;
  public int starCount = -1;
  public bool locked = true;
  
  public virtual void Start()
  {
    labelLevelNum.text = levelNum.ToString ();
    
    // unlocked stuff
    if(locked == true)
    {
      backGround.spriteName = "btnSquareInactive";
      imgStars.gameObject.SetActive(false);
      imgLock.gameObject.SetActive(true);
    }
    else
    {
      imgStars.gameObject.SetActive(true);
      imgLock.gameObject.SetActive(false);
      backGround.spriteName = "btnSquare";
      // starCount -1 marks an unlocked level with no result yet, and 0 to 3 pick the matching star
      // sprite. Any other value keeps btnSquare and the star sprite the prefab already had.
      switch (starCount)
      {
      case -1:
        backGround.spriteName = "btnSquareFull";
        backGround.color = new Color(1,1,1,1);
        imgStars.spriteName = "btnstar0";
        labelLevelNum.effectStyle = UILabel.Effect.Outline;
        labelLevelNum.effectDistance = new Vector2(2,2);
        // The stars were switched on above, so this case has to hide them again.
        imgStars.gameObject.SetActive(false);
        break;
      case 0:
        imgStars.spriteName = "btnstar0";
        break;
      case 1:
        imgStars.spriteName = "btnstar1";
        break;
      case 2:
        imgStars.spriteName = "btnstar2";
        break;
      case 3:
        imgStars.spriteName = "btnstar3";
        backGround.color = new Color(1,1,1,1);
        break;
        
      default:
        break;
      }
    }
  }
  
  public void setLblDarkColor(){
    labelLevelNum.color = new Color(0.7f,0.7f,0.7f,1f);
  }
  
  public virtual void OnClick()
  {
    // A locked button, or one whose component is disabled, falls through to the refusal sound.
    if(locked == false && this.enabled == true)
    {
      AudioManager.Instance.playSound(GlobalEnums.enumSound.button);
      GlobalVar.Instance.saveLastDifficulty();
      // Converts the one-based button number to the zero-based index, so button 1 stores 0.
      GlobalVar.Instance.currentLoadedLevelIdx = levelNum-1;
      // sceneToLoad is set before the scene is left on the next line.
      GlobalVar.Instance.sceneToLoad = "Game";
      Application.LoadLevel("Loading");
    }
    else
    {
      AudioManager.Instance.playSound(GlobalEnums.enumSound.buttonbad);
    }
	} 
}
