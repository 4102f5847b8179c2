using UnityEngine;
using AndroidPlugin;

public class MyEventHandler : EventHandler
{	
	/// <summary>
	/// OnAsk4Rate events : When user click one of the 3 options : rate / Never / Later
	/// </summary>
    public override void Mmusia_onAsk4RateClickYes()
    {   
    }
	public override void Mmusia_onAsk4RateClickNeverAgain()
    {   
    }
	public override void Mmusia_onAsk4RateClickLater()
    {
    }
	
	/// <summary>
	/// When user click on app of the day case, the integration is called
	/// </summary>
	public override void Mmusia_AppOfTheDayReady(string key){
		// Looked up by name, so renaming that object silently disables this callback.
		GameObject go = GameObject.Find("NGUIButtonAppOfTheDayAndroid");
		if ( go != null ) {
			go.GetComponent<AppOfTheDay>().AppOfTheDayReady(key);
		}
	}
	
	/// <summary>
	/// GameServices events : When user connect, disconnect, try to
	/// </summary>
    public override void GameServices_onSignInSucceeded()
    {   
		// load state
		GameServices.AppState.load(0);
		
        // The home screen may not exist, so every use of HomeManagerBase.Instance is null-checked
        // first.
        if ( HomeManagerBase.Instance ) {  
				HomeManagerBase.Instance.UIRootGameCenter.GetComponent<UIHomeGameCenter>().changeState(true);
		}
		// if the user wants to sign in from home screen
		if ( HomeManagerBase.Instance && HomeManagerBase.Instance.GoogleSignInAsked ) {
			// Cleared before switching so a later sign-in does not open the panel again unasked.
			HomeManagerBase.Instance.GoogleSignInAsked = false;
			HomeManagerBase.Instance.PanelToDisplay = GlobalEnums.enumHomePanelToDisplay.GameCenter;
			HomeManagerBase.Instance.switchDisplay();
		} 
    }
	
	// When the user isnt online, but is signed in we got server data and local data and we know 
	// which of these to datas are on the cloud, we compare it
	public override void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData){
		// Concatenating the byte arrays logs only their type name, not their contents.
		Debug.LogWarning("Cloud Conflict !!! : stateKey = "+stateKey+" / resolvedVersion = "+resolvedVersion+" / localData = "+localData+" / serverData = "+serverData);
		CloudManager.Instance.CloudStateConflict(stateKey,resolvedVersion,localData,serverData);
	}
	
	// If GameServices.AppState.load() is fired, we want to update data from cloud to app
	// It is fired when the app start
	public override void GameServices_onStateLoaded (int statusCode, int stateKey, byte[] data){
		Debug.LogWarning("CLOUD RECUP");
		CloudManager.Instance.loadDataFromCloud(statusCode,stateKey,data);
	}
	
	
    /// <summary>
    /// Cancel and failure both reset the sign-in button to the signed-out state.
    /// </summary>
    public override void GameServices_onSignInCanceled () {
        if ( HomeManagerBase.Instance ) {                                     
				HomeManagerBase.Instance.UIRootGameCenter.GetComponent<UIHomeGameCenter>().changeState(false);
		}
	}
	public override void GameServices_onSignInFailed (){
         if ( HomeManagerBase.Instance ) {                                     
				HomeManagerBase.Instance.UIRootGameCenter.GetComponent<UIHomeGameCenter>().changeState(false);
		} 
	}
}
