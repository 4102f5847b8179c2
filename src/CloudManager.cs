/*
 * Keeps a set of game preferences in step with a cloud save slot through GameServices.AppState
 * slot 0. On upload, a version counter and the listed preferences are packed into
 * newline-separated text and stored as raw UTF-16 bytes. Data coming back through
 * loadDataFromCloud or HandleCloudData replaces all local preferences, but only when its counter
 * is higher than the local one. Uploading is refused until some cloud data has been received and
 * the player is signed in. CloudStateConflict applies the same counter comparison to pick between
 * two versions.
 */
using UnityEngine;
using System.Collections.Generic;
using AndroidPlugin;
using System;
using System.Text;


public class CloudManager : MonoBehaviour
{
	#region singleton
	private static CloudManager instance = null;
	public static CloudManager Instance {
		get { return instance; }
	}
	#endregion

	/// <summary>
	/// Stays false until loadDataFromCloud runs, and saveCloud uploads nothing before then. It is
	/// set even when the cloud returns null data, so an empty slot still allows uploads.
	/// </summary>
	private bool DataLoadedFromCloud = false;

		
	#region prefs
	
	public class objPref{

		private string _name;
		private bool _isCrypted;

		public  objPref(string n, bool c){
			name = n;
			isCrypted =c;
		}

		public string name{
			get { return _name;}
			set { _name = value;}
		}

		public bool isCrypted{
			get { return _isCrypted;}
			set { _isCrypted = value;}
		}
	}
	
	public List<objPref> prefKeys;



	#endregion
	
	/// <summary>
	/// Only one instance is kept: a later copy destroys itself and its object. The cloud plugin is
	/// started here, before Start loads the slot.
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

		PluginScript.Instance.initCloud();

	}

	/// <summary>
	/// Passes zero for both the status code and the state key; loadDataFromCloud only logs them.
	/// </summary>
	void HandleCloudData(byte[] data)
	{
		Debug.Log("IOS RECUP CLOUD DATA !!!!");
		loadDataFromCloud(0,0,data);
		
	}

	/// <summary>
	/// Blocks saving on pause until Start has filled prefKeys, which saveCloud walks.
	/// </summary>
	bool started = false;
	// Use this for initialization
	void Start ()
	{
		GameServices.AppState.load (0);

		// Each entry is one line in the uploaded text. Flagged entries are read through
		// SecurePrefs and others as plain PlayerPrefs strings.
		prefKeys = new List<objPref> ();
		
		prefKeys.Add (new objPref("levelsEasy", true));
		prefKeys.Add (new objPref("levelsNormal", true));
		prefKeys.Add (new objPref("levelsHard", true));
		prefKeys.Add (new objPref("StarsCountAllTime", true));
		prefKeys.Add (new objPref("StarsCountModeEasy", true));
		prefKeys.Add (new objPref("StarsCountModeNormal", true));
		prefKeys.Add (new objPref("StarsCountModeHard", true));
		prefKeys.Add (new objPref("lastDifficulty", true));
		prefKeys.Add (new objPref("lastHintDate", true));
		prefKeys.Add (new objPref("5ffdsp%*$dv+$", false));

		
		started = true;
	}

	void OnApplicationPause(bool pauseStatus) 
	{
		if (pauseStatus && started) {
			saveCloud ();
		} 
	}

	public void resetCloud(){
		PlayerPrefs.DeleteKey("cloudversion");
	}

	public void saveCloud(){

		// The counter is raised before the checks, so a skipped upload still moves the local
		// version forward.
		LevelsManager.Instance.addCounterCloudVersion ();

		if (!DataLoadedFromCloud) {
			Debug.LogWarning("No data loaded from cloud");
			return;
		}

		if (!GameServices.isSignedIn()) {
			Debug.LogWarning("NO CLOUD SAVE, MUST BE SIGNED IN");
			return;
		}

		StringBuilder sb = new StringBuilder ();
		sb.Append (LevelsManager.Instance.getCounterCloudVersion()).Append("\n");

		for (int i = 0; i < prefKeys.Count; ++i) {

			if (prefKeys[i].isCrypted)
				sb.Append(SecurePrefs.Encrypt(prefKeys[i].name)).Append(";").Append(SecurePrefs.RAWGetString(prefKeys[i].name)).Append("\n");
			else
				sb.Append(prefKeys[i].name).Append(";").Append(PlayerPrefs.GetString(prefKeys[i].name,string.Empty)).Append("\n");
		}
	


		Debug.Log("data to cloud : " + sb.ToString().Substring(0,100) + "...");
		GameServices.AppState.updateImmediate(0, GetBytes( sb.ToString()));

	}

	public void loadDataFromCloud (int statusCode, int stateKey, byte[] data) 
    {

		// Set before the null check, so a reply with no data still allows later uploads.
		DataLoadedFromCloud =true;

		Debug.Log("Recup cloud : statusCode = " + statusCode + " / stateKey = " + stateKey + " / " + data);
		if (data == null)
			return;



		string val = GetString (data);
		Debug.Log ("data txt from cloud : " + val.Substring(0,100) + "...");
		string[] keyvals = val.Split("\n".ToCharArray());

		int counterFromCloud = int.Parse (keyvals[0]);

		// The cloud copy wins only when its counter is strictly higher. For example, cloud 7
		// against local 5 replaces everything, and 5 against 5 is ignored.
		if (counterFromCloud > LevelsManager.Instance.getCounterCloudVersion ()) {
			Debug.Log("version cloud plus récente on l'injecte !!!!");
			// Every local preference is wiped, not only the listed keys. Keys are written back
			// exactly as stored in the text.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();

			for (int i = 1; i < keyvals.Length; ++i) {

				if (keyvals[i] != string.Empty) {
					// A value containing ';' is cut at the first one, since only keyValue[1] is
					// stored.
					string[] keyValue = keyvals[i].Split(";".ToCharArray());
					PlayerPrefs.SetString(keyValue[0],keyValue[1]);
				}
			}

			// The local counter is set to the cloud value so the next save goes above it.
			// SecurePrefs reloads its key before the game re-reads its preferences.
			PlayerPrefs.SetInt("cloudversion",counterFromCloud);
			LevelsManager.Instance.CounterCloudVersion = counterFromCloud;
			SecurePrefs.reloadKey();
			PlayerPrefs.Save();

			LevelsManager.Instance.reloadGamePref();
			LevelsManager.Instance.RequestRestorePurchase();

		} else {
			Debug.Log ("version cloud plus ancienne on la laisse de coté");
		}

    
    }

	// Manually resolve a state conflict
	public void CloudStateConflict (int stateKey, string resolvedVersion, byte[] localData, byte[] serverData) {
		
		// Each side's version is the integer on its first line. The local copy wins only when its
		// counter is strictly greater, so a tie keeps the server copy.
		int counterLocal = int.Parse(GetString(localData).Split("\n".ToCharArray()) [0]);
		int counterCloud = int.Parse (GetString(serverData).Split("\n".ToCharArray())[0]);
		
		if (counterLocal > counterCloud) {
			GameServices.AppState.resolve (stateKey, resolvedVersion, localData);
		} else {
			GameServices.AppState.resolve (stateKey, resolvedVersion, serverData);
		}
		
	}
	

	// http://answers.unity3d.com/questions/345943/convert-string-to-bytes-without-losing-data.html
	private static byte[] GetBytes(string str) {
		// Copies each UTF-16 char as two bytes in memory order, so "ab" becomes 4 bytes. GetString
		// reverses this by reading two bytes per char.
		byte[] bytes = new byte[str.Length * sizeof(char)];
		System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);

		return bytes;
	}
	
	// http://answers.unity3d.com/questions/345943/convert-string-to-bytes-without-losing-data.html
	private static string GetString(byte[] bytes) {
		char[] chars = new char[bytes.Length / sizeof(char)];
		System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
		
		return new string(chars);
	}
}
