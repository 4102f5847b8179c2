/*
 * Difficulty button: a click hands its difficulty to LevelSelectorManager, and selectMe or
 * unSelectMe swap its background sprite.
 */
using UnityEngine;

public class DifficultyButton : MonoBehaviour {
  public GlobalEnums.enumDifficulty difficulty;
  public UILabel lblDifficulty;
  public UISprite background;
  
  void OnClick(){
    LevelSelectorManager.Instance.setDifficulty(difficulty, true);
  }
  
  public void selectMe(){
    background.spriteName = "btnSquareFull";
  }
  public void unSelectMe(){
    background.spriteName = "btnSquare";
  }
}
