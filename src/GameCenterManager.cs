/*
 * Submits achievements and leaderboard scores through PluginScript, and keeps best star totals in
 * SecurePrefs. checkAchievement maps an event and a count to one or more achievement ids. Each id
 * is submitted once the count reaches its threshold. The star methods only store and submit a
 * value when it beats the saved best. The all-time total may also be posted through
 * FacebookPlugin, or the player may be asked for permission. The star keys used here are among
 * those CloudManager syncs.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class GameCenterManager : MonoBehaviour{


	#region singleton
	private static GameCenterManager instance = null;
	public static GameCenterManager Instance {
		get { return instance; }
	}
	#endregion

	/// <summary>
	/// The first instance becomes the singleton; any later copy destroys itself and its object.
	/// </summary>
	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy (this);
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		
		DontDestroyOnLoad (this);
	}

	// Use this for initialization
	public void Start ()
	{
      
	}




	#region achievement
	
	
	/// <summary>
	/// A zero count returns at once. Otherwise every threshold in the group is tested, so 1500 easy
	/// levels submits both the 100 and 1000 ids again on each call.
	/// </summary>
	public void checkAchievement(GlobalEnums.enumAchievement type, int val){


		if (val == 0)
			return;



		switch (type) {
			case GlobalEnums.enumAchievement.ReachedLevelEasy:
				sendAchievement("com.renrivan.game.Glozzle.EasyLevel100",val,100);
				sendAchievement("com.renrivan.game.Glozzle.EasyLevel1000",val,1000);
				sendAchievement("com.renrivan.game.Glozzle.EasyLevel2000",val,2000);
			break;

			case GlobalEnums.enumAchievement.ReachedLevelNormal:
				sendAchievement("com.renrivan.game.Glozzle.NormalLevel100",val,100);
				sendAchievement("com.renrivan.game.Glozzle.NormalLevel1000",val,1000);
				sendAchievement("com.renrivan.game.Glozzle.NormalLevel2000",val,2000);
			break;

			case GlobalEnums.enumAchievement.ReachedLevelHard:
				sendAchievement("com.renrivan.game.Glozzle.HardLevel100",val,100);
				sendAchievement("com.renrivan.game.Glozzle.HardLevel1000",val,1000);
				sendAchievement("com.renrivan.game.Glozzle.HardLevel2000",val,2000);
			break;

			case GlobalEnums.enumAchievement.StarsCollectedEasy:
				sendAchievement("com.renrivan.game.Glozzle.EasyStars1000",val,1000);
				sendAchievement("com.renrivan.game.Glozzle.EasyStars3000",val,3000);
				sendAchievement("com.renrivan.game.Glozzle.EasyStars5000",val,5000);
			break;
			case GlobalEnums.enumAchievement.StarsCollectedNormal:
				sendAchievement("com.renrivan.game.Glozzle.NormalStars1000",val,1000);
				sendAchievement("com.renrivan.game.Glozzle.NormalStars3000",val,3000);
				sendAchievement("com.renrivan.game.Glozzle.NormalStars5000",val,5000);
			break;

			case GlobalEnums.enumAchievement.StarsCollectedHard:
				sendAchievement("com.renrivan.game.Glozzle.HardStars1000",val,1000);
				sendAchievement("com.renrivan.game.Glozzle.HardStars3000",val,3000);
				sendAchievement("com.renrivan.game.Glozzle.HardStars5000",val,5000);
			break;
			case GlobalEnums.enumAchievement.TutorialCompleted:
					sendAchievement("com.renrivan.game.Glozzle.TutorialCompleted",val,3);
			break;
			case GlobalEnums.enumAchievement.FacebookButton:
					sendAchievement("com.renrivan.game.Glozzle.Facebook",val,1);
			break;
			case GlobalEnums.enumAchievement.MoreGamesButton:
					sendAchievement("com.renrivan.game.Glozzle.MoreGames",val,1);
						break;
			case GlobalEnums.enumAchievement.ShareButton:
						sendAchievement("com.renrivan.game.Glozzle.Share",val,1);
						break;
		}
    

	}
	


	/// <summary>
	/// Submits only when getPercent reaches 100, that is when val is at least valMax.
	/// </summary>
	void sendAchievement(string id, int val, int valMax){

		if (getPercent (val,valMax) >= 100) {
			
			PluginScript.Instance.submitAchievement(id);

		}

	}


	#endregion



	#region leader board
	
	public void submitStarsAllTime(int stars){

		// Only a new best is stored and submitted, and the log prints the new value against the
		// old best.
		int nbStars = getTotalStarsAllTime ();
		if (stars > nbStars) {
			SecurePrefs.SetInt("StarsCountAllTime",stars);

			// With publish permission the score is posted directly. Otherwise a prompt is
			// scheduled at level index 4, or above 4 when the prompt counter is a multiple of 9.
			// Because the counter starts at 0, the first such level above 4 also prompts.
			if(FacebookPlugin.Instance.isConnected ){
				if (Permission.containsPermission(enumPermission.publish_actions)){
				
					FacebookPlugin.Instance.submitScore(stars, null, null);


				} else if ((GlobalVar.Instance.currentLoadedLevelIdx > 4 && askPublishScoreFacebook % 9 == 0) || GlobalVar.Instance.currentLoadedLevelIdx == 4){

					StartCoroutine(waitAfterAskFBPermission(stars));
				}
			}




			// The platform leaderboard is updated whether or not the social post happened.
			PluginScript.Instance.submitScore("com.renrivan.game.Glozzle.LeaderBoardStarsCount2",stars);

		}
		Debug.Log ("Total Overall Stars : " + stars +"/"+ nbStars);
	}

	/// <summary>
	/// Counts the permission prompts shown; it only rises after the coroutine's delay.
	/// </summary>
	int askPublishScoreFacebook = 0;
	IEnumerator waitAfterAskFBPermission(int stars){

		yield return new WaitForSeconds(3f);

		FacebookManager.Instance.show(GlobalEnums.enumFacebookPanel.AskPermission, delegate() {
			
				FacebookPlugin.Instance.submitScore(stars, null, null);
					
	
		});

		// Raised whether or not the player grants permission, which spaces out the next prompts.
		askPublishScoreFacebook++;
}



	public int getTotalStarsAllTime(){
		
		return SecurePrefs.GetInt( "StarsCountAllTime" , 0);
		
	}

	/// <summary>
	/// An unknown difficulty reads as 0 and has no key, so a positive score passes the check but
	/// nothing is saved or submitted.
	/// </summary>
	public void submitLeaderBoard(int stars, GlobalEnums.enumDifficulty difficulty){

		int nb = getTotalStarsByDifficulty (difficulty);
		if (stars > nb) {
			saveTotalStarsByDifficulty(difficulty,stars);

			switch (difficulty){
				case GlobalEnums.enumDifficulty.Easy : 				
					PluginScript.Instance.submitScore("com.renrivan.game.Glozzle.LeaderBoardEasy2",stars);
				break;
				case GlobalEnums.enumDifficulty.Normal : 				
					PluginScript.Instance.submitScore("com.renrivan.game.Glozzle.LeaderBoardNormal2",stars);
					break;
				case GlobalEnums.enumDifficulty.Hard : 				
					PluginScript.Instance.submitScore("com.renrivan.game.Glozzle.LeaderBoardHard2",stars);
					break;
			}
		}
	}
	public int getTotalStarsByDifficulty(GlobalEnums.enumDifficulty difficulty){
		switch (difficulty) {
			case GlobalEnums.enumDifficulty.Easy:
				return SecurePrefs.GetInt( "StarsCountModeEasy" , 0);
			case GlobalEnums.enumDifficulty.Normal:
				return SecurePrefs.GetInt( "StarsCountModeNormal" , 0);
			case GlobalEnums.enumDifficulty.Hard:
				return SecurePrefs.GetInt( "StarsCountModeHard" , 0);
			default : 
				return 0; 
		}
		
	}
	public void saveTotalStarsByDifficulty(GlobalEnums.enumDifficulty difficulty, int stars){
		switch (difficulty) {
			case GlobalEnums.enumDifficulty.Easy:
				SecurePrefs.SetInt("StarsCountModeEasy",stars);
				break;
			case GlobalEnums.enumDifficulty.Normal:
				SecurePrefs.SetInt("StarsCountModeNormal",stars);
				break;
			case GlobalEnums.enumDifficulty.Hard:
				SecurePrefs.SetInt("StarsCountModeHard",stars);
				break;
			default : break;
		}
	}


#endregion





	/// <summary>
	/// Truncates before clamping: 999 of 1000 gives 99.9, then 99, so it does not count as done.
	/// 1500 of 1000 gives 150, which clamps to 100.
	/// </summary>
	public int getPercent(int val, int max){
		return Mathf.Clamp( (int)(( (float)val / (float)max) * 100f), 0,100);
	}
	
	
}
