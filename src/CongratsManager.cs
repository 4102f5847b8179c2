/*
 * Drives the end-of-level result panel. ResetAndPlayCongrats restarts the panel's intro animations
 * and reads the star count and elapsed time from whichever level manager exists. A coroutine then
 * reveals the earned stars one after another, playing each star's sound as it appears.
 */
using UnityEngine;
using System.Collections;

public class CongratsManager : MonoBehaviour {

	public GameObject lblCongrats;
	public GameObject lblTime;
	public GameObject btnRetry;
	public GameObject btnNext;
	public GameObject btnMenu;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ResetAndPlayCongrats(){
		lblCongrats.transform.parent.GetComponent<Animation>().Rewind();
		lblCongrats.transform.parent.GetComponent<Animation>().Play();
		lblTime.transform.parent.GetComponent<Animation>().Rewind();
		lblTime.transform.parent.GetComponent<Animation>().Play();
		btnRetry.transform.parent.GetComponent<Animation>().Rewind();
		btnRetry.transform.parent.GetComponent<Animation>().Play();
		btnNext.transform.parent.GetComponent<Animation>().Rewind();
		btnNext.transform.parent.GetComponent<Animation>().Play();
		btnMenu.transform.parent.GetComponent<Animation>().Rewind();
		btnMenu.transform.parent.GetComponent<Animation>().Play();

		// GameManager is used when present, otherwise SquareGameManager; the time label below
		// makes the same choice.
		int numberOfStars = GameManager.Instance ? GameManager.Instance.getStarsLevel() : SquareGameManager.Instance.getStarsLevel();

		// Stars are hidden first so a replay starts with none shown.
		star1.SetActiveRecursively(false);
		star2.SetActiveRecursively(false);
		star3.SetActiveRecursively(false);

		if(numberOfStars == 0) {
			lblCongrats.GetComponent<UILabel>().text = TextManager.translate["Good !"];
		}

		// The checks are cumulative and each later one overwrites the label, so the highest level
		// reached wins. With 2 stars, star1 appears at 0 s, star2 at 0.7 s, and the label reads
		// Great !. Only a count of exactly 3 shows the third star.
		if(numberOfStars >= 1) {
			star1.GetComponent<Animation>().Rewind();
			StartCoroutine(playStarAnim(star1, 1,0));
			lblCongrats.GetComponent<UILabel>().text = TextManager.translate["Good !"];
		}
		if(numberOfStars >= 2) {
			star2.GetComponent<Animation>().Rewind();
			StartCoroutine(playStarAnim(star2, 2,0.7f));
			lblCongrats.GetComponent<UILabel>().text = TextManager.translate["Great !"];
		}
		if(numberOfStars == 3) {
			star3.GetComponent<Animation>().Rewind();
			StartCoroutine(playStarAnim(star3, 3,1.25f));
			lblCongrats.GetComponent<UILabel>().text = TextManager.translate["Awesome !"];
		}

		lblTime.GetComponent<UILabel>().text = string.Format(TextManager.translate["Time : {0}"],
		                                                   	GlobalVar.FormatSeconds(GameManager.Instance ? GameManager.Instance.currentTime : SquareGameManager.Instance.currentTime,true));
		
	}

	/// <summary>
	/// Waits waitSec, then activates and animates the star and plays the sound matching starNumber.
	/// Numbers other than 1 to 3 get no sound.
	/// </summary>
	private IEnumerator playStarAnim(GameObject star, int starNumber,float waitSec){
		yield return new WaitForSeconds(waitSec);
		star.SetActiveRecursively(true);
		star.GetComponent<Animation>().Play();

		// play sound
		switch(starNumber){
			case 1:
				AudioManager.Instance.playSound(GlobalEnums.enumSound.star1);
				break;
			case 2:
				AudioManager.Instance.playSound(GlobalEnums.enumSound.star2);
				break;
			case 3:
				AudioManager.Instance.playSound(GlobalEnums.enumSound.star3);
				break;
		}
	}
}
