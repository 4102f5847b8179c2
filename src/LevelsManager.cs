 /*
  * A singleton that survives scene loads and reads the "levels" text resource into three
  * dictionaries keyed by level number. Each non-empty "number;entry" line goes into the Easy,
  * Normal and Hard tables alike. getLevels reloads the data whenever any table is empty. The class
  * also keeps a cloud-version counter in PlayerPrefs and the all-hints purchase state, sending
  * purchase and restore requests through Inapp with tracking.
  */
 using UnityEngine;
using System;
using System.Collections.Generic;
using AndroidPlugin;

public class LevelsManager : MonoBehaviour {
	
	private static LevelsManager instance=null;
    public static LevelsManager Instance
    {
		get { return instance; }
	}
	
	void Awake() {
		if (instance != null && instance != this)
		{
			// A copy created by a later scene load is removed, and the first instance keeps the
			// loaded tables.
			Destroy(this.gameObject);
			Destroy(this);
			return;
		} else {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
			getCounterCloudVersion();
			this.loadLevels();
		}
	}
	
	//Le compteur de version des niveaux sur le Cloud
	[HideInInspector]
	public int CounterCloudVersion;
	
	//sauvegadre de tous nos levels
	private Dictionary<int,string> lvlsEasy = new Dictionary<int,string>();
	private Dictionary<int,string> lvlsNormal = new Dictionary<int,string>();
	private Dictionary<int,string> lvlsHard = new Dictionary<int,string>();
	
	public Dictionary<int,string> getLevels(GlobalEnums.enumDifficulty difficulty)
	{
		if (lvlsEasy.Count <= 0 || lvlsNormal.Count <= 0 || lvlsHard.Count <= 0) {
			this.loadLevels();	
		}
		switch(difficulty)
		{
			case GlobalEnums.enumDifficulty.Easy:
				return this.lvlsEasy;
			case GlobalEnums.enumDifficulty.Normal:
				return this.lvlsNormal;
			case GlobalEnums.enumDifficulty.Hard:
				return this.lvlsHard;
			default:
				// Any other difficulty value returns null.
				return null;
		}
	}
	
	public void reloadGamePref() {
		loadLevels();
	}
	
	private void loadLevels()
	{
		//Niveaux par défault chargé depuis l'application
		TextAsset textAsset = (TextAsset)Resources.Load ("levels", typeof(TextAsset));

		//Suppresion des \r pour compatibilité PC
		string[] ligne = textAsset.text.Replace("\r", string.Empty).Split("\n".ToCharArray());

		lvlsEasy = new Dictionary<int, string>();
		lvlsNormal = new Dictionary<int, string>();
		lvlsHard = new Dictionary<int, string>();
		for (int i=0 ; i < ligne.Length; i++)
		{
			// "4;cat" maps key 4 to "cat". A repeated key makes Add throw, a line without ';'
			// fails on level[1], and a non-numeric key fails in int.Parse.
			string[] level = ligne[i].Split(";".ToCharArray());
			if(ligne[i] != string.Empty) 
			{
				lvlsEasy.Add(int.Parse(level[0]),level[1]);
				lvlsNormal.Add(int.Parse(level[0]),level[1]);
				lvlsHard.Add(int.Parse(level[0]),level[1]);
			}
		}
	}
	
	/// <summary>
	/// Every increment is saved to PlayerPrefs, and a cloud save runs at 1000, 2000 and so on.
	/// </summary>
	public void addCounterCloudVersion() {
		this.CounterCloudVersion++;
        PlayerPrefs.SetInt("cloudversion", this.CounterCloudVersion);
        PlayerPrefs.Save();
		if(this.CounterCloudVersion%1000==0) { // Backup in cloud every 1000 instructions
			CloudManager.Instance.saveCloud();
		}
	}
	
	public int getCounterCloudVersion() {
		this.CounterCloudVersion = PlayerPrefs.GetInt("cloudversion", 0);
		return this.CounterCloudVersion;
	}
	
	[HideInInspector]
	public bool BoughtAllHints = false;
	
	public void RequestPurchaseAllHints() {

        Inapp.purchaseItem("com.renrivan.game.glozzle.unlimitedhints", "LevelsManager_RequestPurchaseAllHints"); // temporarly hard coded
        // The tracking path uses the one-based level number of the current level.
        PluginScript.Instance.track("AskBuy/AllSolutions/lvl/" + Common.int2String0000(GlobalVar.Instance.currentLoadedLevelIdx + 1));
	}

    /// <summary>
    /// Clears the unlimited-hint flag both in memory and in SecurePrefs. An open hint dialog is
    /// closed and the tutorial hand shown again.
    /// </summary>
    public void refundedAllHints()
    {
        BoughtAllHints = false;
        SecurePrefs.SetInt("BoughtAllHints", 0);
        if (GameManager.Instance != null && GameManager.Instance.uiRootHint.gameObject.activeSelf)
        {
            GameManager.Instance.tutoHand.activateTuto();
            GameManager.Instance.hideHintDialog();
        }
        PluginScript.Instance.track("Purchase/Refunded/AllSolutions/lvl/" + Common.int2String0000(GlobalVar.Instance.currentLoadedLevelIdx + 1));
    }
	
	public void RequestRestorePurchase() {
		Inapp.loadPurchaseDetails();
		PluginScript.Instance.track("AskRestore/lvl/"+Common.int2String0000(GlobalVar.Instance.currentLoadedLevelIdx+1));
	}
}
