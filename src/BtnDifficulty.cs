/*
 * Difficulty button: a click passes its difficulty to HomeLevelSelectorManager, which then calls
 * selectMe or unSelectMe to swap the background sprite.
 */
using UnityEngine;

public class BtnDifficulty : MonoBehaviour {
	
	public GlobalEnums.enumDifficulty difficulty;
	
	public UILabel lblDifficulty;
	
	public UISprite background;
	
	void Start () {
	}
	void Update () {
	}
		
	void OnClick(){
		HomeLevelSelectorManager.Instance.setDifficulty(difficulty,true);
	}
	
	// Change Sprite
	public void selectMe(){
		background.spriteName = "btnSquareFull"; 
	}
	public void unSelectMe(){
		background.spriteName = "btnSquare"; 
	}
}
