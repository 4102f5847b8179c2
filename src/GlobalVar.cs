/*
 * Holds one shared object with game settings and per-difficulty level progress, and stores them
 * through SecurePrefs and the SecurePrefsX array helpers. Progress for each difficulty is a list
 * of levelNfo records. getLevels rebuilds that list from LevelsManager's level count, with only
 * the first level unlocked, and then applies records stored as "number;stars;unlocked" lines.
 * setLevelStar updates one record, saves the whole list back and sends star totals to
 * GameCenterManager. Boolean and integer settings are stored as integers, with booleans written as
 * 1 or 0.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class GlobalVar {

	/// <summary>
	/// Progress of one built-in level. A starCount of -1 marks a level with no recorded stars;
	/// getStarsCountDifficulty ignores any value that is not above zero.
	/// </summary>
	public class levelNfo {
		private int _levelNum;
		private bool _unlocked;
		private int _starCount = -1;
		public levelNfo(int __levelNum, int __starCount, bool __unlocked){
			levelNum = __levelNum;
			starCount = __starCount;
			unlocked = __unlocked;
		}

		public int levelNum {
			get {
				return _levelNum;
			}
			set {
				_levelNum = value;
			}
		}

		public int starCount {
			get {
				return _starCount;
			}
			set {
				_starCount = value;
			}
		}

		public bool unlocked {
			get {
				return _unlocked;
			}
			set {
				_unlocked = value;
			}
		}
	}

	/// <summary>
	/// Progress of one custom level. It is matched by its string id rather than by position, and
	/// saved as "id;stars".
	/// </summary>
	public class customLevelNfo{
		public string levelId;
		public int starCount = -1;

		public customLevelNfo(string __levelId, int __starCount){
			levelId = __levelId;
			starCount = __starCount;
		}
	}

	public bool customImages = false;
	public bool gameIsReady = false;
	public bool gameAnimFinished = false;
	/// <summary>
	/// The shared object returned by Instance, created on first access.
	/// </summary>
	private static GlobalVar instance;
	public GlobalEnums.enumDifficulty currentDifficulty = GlobalEnums.enumDifficulty.Normal;

	private bool _removeAdsBought = false;
	private bool _unlimitedHintsBought = false;

	/// <summary>
	/// Indexed by level number minus one, so entry i holds level i + 1. loadLevelBase fills these
	/// lists, and saveLevels and resetProgression replace them whole.
	/// </summary>
	private List<levelNfo> levelsEasy = new List<levelNfo>();
	private List<levelNfo> levelsNormal = new List<levelNfo>();
	private List<levelNfo> levelsHard = new List<levelNfo>();

	/// <summary>
	/// Only saveCustomLevels replaces these lists whole; getCustomLevels and setCustomLevelStar
	/// change entries inside them.
	/// </summary>
	private List<customLevelNfo> customLevelsEasy = new List<customLevelNfo>();
	private List<customLevelNfo> customLevelsNormal = new List<customLevelNfo>();
	private List<customLevelNfo> customLevelsHard = new List<customLevelNfo>();

	private List<Color> colors = new List<Color>();
	public int currentLoadedLevelIdx = 0;
	private int difficultyLevel = 6;
	public bool soundActivated = true;
	public bool musicActivated = true;
	public static bool firstLaunch = false;
	/// <summary>
	/// Every loadLevelBase call overwrites this with the level count of the difficulty it loaded.
	/// setLevelStar uses it as the bound for unlocking the next level.
	/// </summary>
	public int maxLevelCount = 32;
	public bool HomeSelectLevels = false;
	public bool useGlowEffect = true;
	public string sceneToLoad= string.Empty;

	public int DifficultyLevel {
		get {
			return difficultyLevel;
		}
		set {
			difficultyLevel = value;
		}
	}

	public GlobalVar() {
	}

	
	/// <summary>
	/// Creates the single shared object the first time it is read and returns that same object
	/// afterwards.
	/// </summary>
	public static GlobalVar Instance {
		get {
			if (instance == null) {
				instance = new GlobalVar ();
			}
			return instance;
		}
	}

	public bool removeAdsBought {
		get {
			return false;
		}
	}
	
	public bool unlimitedHintsBought {
		get {
			return false;
		}
	}

	/// <summary>
	/// Fills the palette on the first read and returns the same list afterwards, so a change one
	/// caller makes to it is seen by every later caller.
	/// </summary>
	public List<Color> getColors {
		get {

			if (colors.Count == 0) {
				colors.Add (new Color(0f, 0.69921875f, 0.140625f));
				colors.Add (new Color(1f, 1f, 0f));
				colors.Add (Color.cyan);
				colors.Add (new Color(0.69921875f, 0f, 0.69921875f));
				colors.Add (new Color(0.72156864f, 0f, 1f));
				colors.Add (new Color(0f, 1f, 0.7058824f));
				colors.Add (new Color(0.72156864f, 1f, 0f));
				colors.Add (Color.white);
				
			}
			return colors;
		}
		
	}

	/// <summary>
	/// Rebuilds the default progress for all three difficulties. Because Hard is loaded last,
	/// maxLevelCount ends up holding the Hard level count.
	/// </summary>
	public void reloadGamePref(){
		loadLevelBase (GlobalEnums.enumDifficulty.Easy);
		loadLevelBase (GlobalEnums.enumDifficulty.Normal);
		loadLevelBase (GlobalEnums.enumDifficulty.Hard);
	}

	/// <summary>
	/// Resets one difficulty's list to defaults, sized from LevelsManager: level 1 is unlocked, all
	/// others are locked, and every starCount is -1. The list is cleared in place, so references
	/// obtained earlier see the new contents. With a count of 3 the list becomes level 1 unlocked,
	/// then levels 2 and 3 locked.
	/// </summary>
	private void loadLevelBase(GlobalEnums.enumDifficulty difficulty){
		maxLevelCount = LevelsManager.Instance.getLevels (difficulty).Count;
		switch (difficulty){
		case GlobalEnums.enumDifficulty.Easy:
			levelsEasy.Clear ();
			for (int i = 0; i < maxLevelCount; i++) {
				levelNfo lvl = new levelNfo (-1, -2, false);
				if (i == 0) {
					lvl.unlocked = true;
					lvl.starCount = -1;
				} else {
					lvl.unlocked = false;
					lvl.starCount = -1;
				}
				lvl.levelNum = i + 1;
				levelsEasy.Add (lvl);
			}
			break;
		case GlobalEnums.enumDifficulty.Normal:
			levelsNormal.Clear ();
			for (int i = 0; i < maxLevelCount; i++) {
				levelNfo lvl = new levelNfo (-1, -2, false);
				if (i == 0) {
					lvl.unlocked = true;
					lvl.starCount = -1;
				} else {
					lvl.unlocked = false;
					lvl.starCount = -1;
				}
				lvl.levelNum = i + 1;
				levelsNormal.Add (lvl);
			}
			break;
		case GlobalEnums.enumDifficulty.Hard:
			levelsHard.Clear ();
			for (int i = 0; i < maxLevelCount; i++) {
				levelNfo lvl = new levelNfo (-1, -2, false);
				if (i == 0) {
					lvl.unlocked = true;
					lvl.starCount = -1;
				} else {
					lvl.unlocked = false;
					lvl.starCount = -1;
				}
				lvl.levelNum = i + 1;
				levelsHard.Add (lvl);
			}
			break;
		}
	}

	private void loadCustomLevelBase(GlobalEnums.enumDifficulty difficulty){

	}

	/// <summary>
	/// Returns one difficulty's progress. It starts from the defaults built by loadLevelBase, then
	/// each stored line overwrites the entry at its own level number, so in-memory changes that
	/// were never saved are lost. For example, stored lines "1;3;True" and "2;-1;True" give level 1
	/// three stars and level 2 unlocked with none, while level 3 onward stay at their defaults.
	/// </summary>
	public List<levelNfo> getLevels(GlobalEnums.enumDifficulty difficulty){
		loadLevelBase (difficulty);
		string[] lvlString = null;
		switch (difficulty){
		case GlobalEnums.enumDifficulty.Easy:
			lvlString = SecurePrefsX.GetStringArray("levelsEasy");
			break;
		case GlobalEnums.enumDifficulty.Normal:
			lvlString = SecurePrefsX.GetStringArray("levelsNormal");
				break;
		case GlobalEnums.enumDifficulty.Hard:
			lvlString = SecurePrefsX.GetStringArray("levelsHard");
				break;
		default:
			lvlString = SecurePrefsX.GetStringArray("levelsEasy");
				break;
		}
		// GetStringArray returns an empty array for a missing key, so with no stored data the
		// defaults are kept.
		if(lvlString != null){
			for (int i = 0; i < lvlString.Length; i++) {
				string[] actLvl = lvlString[i].Split (";".ToCharArray ());
				int tmpNum;
				int tmpStar = -1;
				bool tmpUnlocked = false;
				// A line is applied only when all three fields parse. bool.TryParse accepts the
				// "True"/"False" text that saveLevels writes. The stored level number picks the
				// slot, so it must lie between 1 and the current level count.
				if(int.TryParse(actLvl[0], out tmpNum) && int.TryParse(actLvl[1], out tmpStar) && bool.TryParse(actLvl[2], out tmpUnlocked)){
					switch(difficulty){
					case GlobalEnums.enumDifficulty.Easy:
						levelsEasy[tmpNum-1] = new levelNfo (tmpNum, tmpStar, tmpUnlocked);
						break;
					case GlobalEnums.enumDifficulty.Normal:
						levelsNormal[tmpNum-1] = new levelNfo (tmpNum, tmpStar, tmpUnlocked);
						break;
					case GlobalEnums.enumDifficulty.Hard:
						levelsHard[tmpNum-1] = new levelNfo (tmpNum, tmpStar, tmpUnlocked);
						break;
					}
				}
			}
		}

		switch (difficulty) {
		case GlobalEnums.enumDifficulty.Easy:
			return levelsEasy;
		case GlobalEnums.enumDifficulty.Normal:
			return levelsNormal;
		case GlobalEnums.enumDifficulty.Hard:
			return levelsHard;
		}
		// Any difficulty value outside the three cases falls back to the Easy list.
		return levelsEasy;
	}

	/// <summary>
	/// Applies stored "id;stars" lines to the custom list of one difficulty. A line only replaces
	/// an entry whose levelId is already in the list. Lines with no match are skipped, so this
	/// method never adds entries.
	/// </summary>
	public List<customLevelNfo> getCustomLevels(GlobalEnums.enumDifficulty difficulty){
		loadCustomLevelBase (difficulty);
		string[] lvlString = null;
		switch (difficulty){
		case GlobalEnums.enumDifficulty.Easy:
			lvlString = SecurePrefsX.GetStringArray("customLevelsEasy");
			break;
		case GlobalEnums.enumDifficulty.Normal:
			lvlString = SecurePrefsX.GetStringArray("customLevelsNormal");
			break;
		case GlobalEnums.enumDifficulty.Hard:
			lvlString = SecurePrefsX.GetStringArray("customLevelsHard");
			break;
		default:
			lvlString = SecurePrefsX.GetStringArray("customLevelsEasy");
			break;
		}
		if(lvlString != null){
			for (int i = 0; i < lvlString.Length; i++) {
				string[] actLvl = lvlString[i].Split (";".ToCharArray ());
				string levelId = actLvl[0];
				int tmpStar = -1;
				// Lines with an empty id or a star count that does not parse are skipped.
				if(levelId != string.Empty && int.TryParse(actLvl[1], out tmpStar)){
					int customLvlIdx = -1;
					switch(difficulty){
					case GlobalEnums.enumDifficulty.Easy:
						customLvlIdx = customLevelsEasy.FindIndex(nfo => nfo.levelId == levelId);
						if(customLvlIdx != -1){
							customLevelsEasy[customLvlIdx] = new customLevelNfo(levelId, tmpStar);
						}
						break;
					case GlobalEnums.enumDifficulty.Normal:
						customLvlIdx = customLevelsNormal.FindIndex(nfo => nfo.levelId == levelId);
						if(customLvlIdx != -1){
							customLevelsNormal[customLvlIdx] = new customLevelNfo(levelId, tmpStar);
						}
						break;
					case GlobalEnums.enumDifficulty.Hard:
						customLvlIdx = customLevelsHard.FindIndex(nfo => nfo.levelId == levelId);
						if(customLvlIdx != -1){
							customLevelsHard[customLvlIdx] = new customLevelNfo(levelId, tmpStar);
						}
						break;
					}
				}
			}
		}
		
		switch (difficulty) {
		case GlobalEnums.enumDifficulty.Easy:
			return customLevelsEasy;
		case GlobalEnums.enumDifficulty.Normal:
			return customLevelsNormal;
		case GlobalEnums.enumDifficulty.Hard:
			return customLevelsHard;
		}
		return customLevelsEasy;
	}
	
	/// <summary>
	/// Saves the in-memory list of one difficulty through the public overload below.
	/// </summary>
	private void saveLevels(GlobalEnums.enumDifficulty difficulty){
		switch (difficulty){
		case GlobalEnums.enumDifficulty.Easy:
			saveLevels(levelsEasy, difficulty);
			break;
		case GlobalEnums.enumDifficulty.Normal:
			saveLevels(levelsNormal, difficulty);
			break;
		case GlobalEnums.enumDifficulty.Hard:
			saveLevels(levelsHard, difficulty);
			break;
		}
	}

	private void saveCustomLevels(GlobalEnums.enumDifficulty difficulty){
		switch (difficulty){
		case GlobalEnums.enumDifficulty.Easy:
			saveCustomLevels(customLevelsEasy, difficulty);
			break;
		case GlobalEnums.enumDifficulty.Normal:
			saveCustomLevels(customLevelsNormal, difficulty);
			break;
		case GlobalEnums.enumDifficulty.Hard:
			saveCustomLevels(customLevelsHard, difficulty);
			break;
		}
	}

	/// <summary>
	/// Writes each record as "levelNum;starCount;unlocked", for example "4;2;True", joins the
	/// records with newlines under the difficulty's key, and flushes PlayerPrefs. The given list
	/// then becomes the held list for that difficulty, so any later edit the caller makes to it
	/// changes this object's state. For an empty list, SetStringArray writes nothing and the old
	/// stored value stays.
	/// </summary>
	public void saveLevels(List<levelNfo> lvls, GlobalEnums.enumDifficulty difficulty){
		string prefKey = string.Empty;
		switch (difficulty){
		case GlobalEnums.enumDifficulty.Easy:
			prefKey = "levelsEasy";
			break;
		case GlobalEnums.enumDifficulty.Normal:
			prefKey = "levelsNormal";
			break;
		case GlobalEnums.enumDifficulty.Hard:
			prefKey = "levelsHard";
			break;
		}
		string[] lvlStrings = new string[lvls.Count];
		for (int i = 0; i < lvls.Count; i++) {
			lvlStrings[i] = lvls[i].levelNum + ";" + lvls[i].starCount + ";" + lvls[i].unlocked;
		}
		SecurePrefsX.SetStringArray (prefKey, lvlStrings);
		PlayerPrefs.Save ();
		switch (difficulty) {
		case GlobalEnums.enumDifficulty.Easy:
			levelsEasy = lvls;
			break;
		case GlobalEnums.enumDifficulty.Normal:
			levelsNormal = lvls;
			break;
		case GlobalEnums.enumDifficulty.Hard:
			levelsHard = lvls;
			break;
		}
	}

	/// <summary>
	/// Works like saveLevels but writes "levelId;starCount" for each record. A level id must not
	/// contain ';' or a newline, because either one splits the record when it is read back.
	/// </summary>
	public void saveCustomLevels(List<customLevelNfo> lvls, GlobalEnums.enumDifficulty difficulty){
		string prefKey = string.Empty;
		switch (difficulty){
		case GlobalEnums.enumDifficulty.Easy:
			prefKey = "customLevelsEasy";
			break;
		case GlobalEnums.enumDifficulty.Normal:
			prefKey = "customLevelsNormal";
			break;
		case GlobalEnums.enumDifficulty.Hard:
			prefKey = "customLevelsHard";
			break;
		}
		string[] lvlStrings = new string[lvls.Count];
		for (int i = 0; i < lvls.Count; i++) {
			lvlStrings[i] = lvls[i].levelId + ";" + lvls[i].starCount;
		}
		SecurePrefsX.SetStringArray (prefKey, lvlStrings);
		PlayerPrefs.Save ();
		switch (difficulty) {
		case GlobalEnums.enumDifficulty.Easy:
			customLevelsEasy = lvls;
			break;
		case GlobalEnums.enumDifficulty.Normal:
			customLevelsNormal = lvls;
			break;
		case GlobalEnums.enumDifficulty.Hard:
			customLevelsHard = lvls;
			break;
		}
	}

	/// <summary>
	/// Keeps the higher of the stored and the new star count for the custom level at position
	/// levelNum - 1, then saves that difficulty. An empty list is loaded from storage first.
	/// </summary>
	public void setCustomLevelStar(int levelNum, int star, GlobalEnums.enumDifficulty difficulty){
		switch (difficulty) {
		case GlobalEnums.enumDifficulty.Easy:
			if(customLevelsEasy.Count == 0){
				getCustomLevels(difficulty);
			}
			if (star > customLevelsEasy [levelNum - 1].starCount) {
				customLevelsEasy [levelNum - 1].starCount = star;
			}
			saveCustomLevels(difficulty);
			break;
		case GlobalEnums.enumDifficulty.Normal:
			if(customLevelsNormal.Count == 0){
				getCustomLevels(difficulty);
			}
			if (star > customLevelsNormal [levelNum - 1].starCount) {
				customLevelsNormal [levelNum - 1].starCount = star;
			}
			saveCustomLevels(difficulty);
			break;
		case GlobalEnums.enumDifficulty.Hard:
			if(customLevelsHard.Count == 0){
				getCustomLevels(difficulty);
			}
			if (star > customLevelsHard [levelNum - 1].starCount) {
				customLevelsHard [levelNum - 1].starCount = star;
			}
			saveCustomLevels(difficulty);
			break;
		}
	}

	/// <summary>
	/// Records a finished built-in level. The star count only goes up, and with unlockNext the
	/// following level is unlocked. levelNum counts from 1, so index levelNum - 1 is this level and
	/// index levelNum is the next one: finishing level 3 unlocks index 3, which is level 4. An
	/// empty list is loaded from storage before indexing.
	/// </summary>
	public void setLevelStar(int levelNum, int star, bool unlockNext, GlobalEnums.enumDifficulty difficulty){
		switch (difficulty) {
		case GlobalEnums.enumDifficulty.Easy:
			if(levelsEasy.Count == 0){
				getLevels(difficulty);
			}
				if (star > levelsEasy [levelNum - 1].starCount) {
					levelsEasy [levelNum - 1].starCount = star;
				}
				// maxLevelCount holds the count from the last loadLevelBase call, whatever
				// difficulty that was. It keeps the index inside the list when that count matches
				// this difficulty.
				if (unlockNext && levelNum < maxLevelCount) {
					levelsEasy [levelNum].unlocked = true;
				}
			// The achievement check runs before the save, on in-memory totals that already include
			// this update.
			GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.StarsCollectedEasy, getStarsCountDifficulty(difficulty));
			break;
		case GlobalEnums.enumDifficulty.Normal:
			if(levelsNormal.Count == 0){
				getLevels(difficulty);
			}
			if (star > levelsNormal [levelNum - 1].starCount) {
				levelsNormal [levelNum - 1].starCount = star;
			}
			if (unlockNext && levelNum < maxLevelCount) {
				levelsNormal [levelNum].unlocked = true;
			}
			GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.StarsCollectedNormal, getStarsCountDifficulty(difficulty));
			break;
		case GlobalEnums.enumDifficulty.Hard:
			if(levelsHard.Count == 0){
				getLevels(difficulty);
			}
				if (star > levelsHard [levelNum - 1].starCount) {
					levelsHard [levelNum - 1].starCount = star;
				}
				if (unlockNext && levelNum < maxLevelCount) {
					levelsHard [levelNum].unlocked = true;
				}
			GameCenterManager.Instance.checkAchievement(GlobalEnums.enumAchievement.StarsCollectedHard, getStarsCountDifficulty(difficulty));
			break;
		}
		// After the save, the difficulty total goes to the leaderboard. The all-time total grows
		// by the full star value of this call, whether or not it beat the earlier record.
		saveLevels(difficulty);
		GameCenterManager.Instance.submitLeaderBoard (getStarsCountDifficulty(difficulty), difficulty);
		GameCenterManager.Instance.submitStarsAllTime(GameCenterManager.Instance.getTotalStarsAllTime()+star);
	}

	/// <summary>
	/// Adds up the positive star counts in one difficulty's in-memory list and skips the -1
	/// entries: star counts 3, -1 and 2 give 5. Nothing is loaded here, so an empty list gives 0.
	/// </summary>
	public int getStarsCountDifficulty(GlobalEnums.enumDifficulty difficulty){
		int starCount = 0;
		switch (difficulty) {
		case GlobalEnums.enumDifficulty.Easy:
			for (int i = 0; i < levelsEasy.Count; i++) {
				if (levelsEasy [i].starCount > 0) {
					starCount += levelsEasy [i].starCount;
				}
			}
			break;
		case GlobalEnums.enumDifficulty.Normal:
			for (int i = 0; i < levelsNormal.Count; i++) {
				if (levelsNormal [i].starCount > 0) {
					starCount += levelsNormal [i].starCount;
				}
			}
			break;
		case GlobalEnums.enumDifficulty.Hard:
			for (int i = 0; i < levelsHard.Count; i++) {
				if (levelsHard [i].starCount > 0) {
					starCount += levelsHard [i].starCount;
				}
			}
			break;
		}
		Debug.Log ("Count : " + starCount);
		return starCount;
	}

	/// <summary>
	/// Clears cloud data, stored progress, star totals and the last difficulty, then gives each
	/// difficulty a new empty list. Lists handed out earlier keep their old contents because the
	/// new lists are separate objects. setLevelStar reloads on its next call because the count is
	/// zero. Sound, music and glow settings are kept.
	/// </summary>
	public void resetProgression(){
		CloudManager.Instance.resetCloud ();
		SecurePrefs.deleteKey ("levelsEasy");
		SecurePrefs.deleteKey ("levelsNormal");
		SecurePrefs.deleteKey ("levelsHard");
		SecurePrefs.deleteKey ("StarsCountAllTime");
		SecurePrefs.deleteKey ("StarsCountModeEasy");
		SecurePrefs.deleteKey ("StarsCountModeNormal");
		SecurePrefs.deleteKey ("StarsCountModeHard");
		SecurePrefs.deleteKey ("lastDifficulty");
		levelsEasy = new List<levelNfo>();
		levelsNormal = new List<levelNfo>();
		levelsHard = new List<levelNfo>();
	}
	
	/// <summary>
	/// Loads a text asset from a Resources folder by its path, without the file extension, and logs
	/// an error when none is found.
	/// </summary>
	public static string loadFileToTxt(string filepath) {
		TextAsset asset = Resources.Load (filepath) as TextAsset;
		if (asset == null) {
			Debug.LogError("Error Loading : "+filepath);
		}
		return asset.text;
	}

	/// <summary>
	/// Writes into the shared Instance, which may not be this object. Each setting reads as on when
	/// it was never stored.
	/// </summary>
	public void loadSoundAndMusicPref(){
		Instance.soundActivated = getBoolPref ("sound", true);
		Instance.musicActivated = getBoolPref ("music", true);
		Instance.useGlowEffect = getBoolPref ("glowEffect", true);
	}

	/// <summary>
	/// Flips the setting, stores it at once and reports the new state to PluginScript.
	/// </summary>
	public void switchSound(){
		Instance.soundActivated = !Instance.soundActivated;
		saveBoolPref("sound", Instance.soundActivated);
		if (Instance.soundActivated) {
			PluginScript.Instance.track ("Home/Settings/Sound/ON");
		} else {
			PluginScript.Instance.track ("Home/Settings/Sound/OFF");
		}
	}
	
	public void switchMusic(){
		Instance.musicActivated = !Instance.musicActivated;
		saveBoolPref("music", Instance.musicActivated);
		if (Instance.musicActivated) {
			PluginScript.Instance.track ("Home/Settings/Music/ON");
		} else {
			PluginScript.Instance.track ("Home/Settings/Music/OFF");
		}
	}

	public void switchGlow(){
		instance.useGlowEffect = !instance.useGlowEffect;
		saveBoolPref ("glowEffect", Instance.useGlowEffect);
		if (Instance.useGlowEffect) {
			PluginScript.Instance.track ("Home/Settings/Glow/ON");
		} else {
			PluginScript.Instance.track ("Home/Settings/Glow/OFF");
		}
	}

	/// <summary>
	/// Stores true as 1 and false as 0, then flushes at once.
	/// </summary>
	public void saveBoolPref(string prefName, bool prefValue){
		int tmpVal = 0;
		if(prefValue){
			tmpVal = 1;
		}

		SecurePrefs.SetInt(prefName,tmpVal);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Only a stored 1 reads as true; any other stored integer reads as false.
	/// </summary>
	public bool getBoolPref(string prefName, bool defaultValue){
		int defaultInt = defaultValue ? 1 : 0;
		int tmpVal = SecurePrefs.GetInt (prefName, defaultInt);

		return tmpVal == 1;
	}

	public void saveIntPref(string prefName, int prefValue){
		SecurePrefs.SetInt(prefName,prefValue);
		PlayerPrefs.Save ();
	}

	public int getIntPref(string prefName, int defaultValue){
		return SecurePrefs.GetInt (prefName, defaultValue);
	}
	
	public int getIntPref(string prefName){
		return getIntPref (prefName, 0);
	}

	/// <summary>
	/// Stores Easy, Normal and Hard as 0, 1 and 2; getLastDifficulty maps the numbers back.
	/// </summary>
	public void saveLastDifficulty() {
		switch (currentDifficulty) {
		case GlobalEnums.enumDifficulty.Easy:
			saveIntPref ("lastDifficulty", 0);
			break;
		case GlobalEnums.enumDifficulty.Normal:
			saveIntPref ("lastDifficulty", 1);
			break;
		case GlobalEnums.enumDifficulty.Hard:
			saveIntPref ("lastDifficulty", 2);
			break;
		}
	}

	public GlobalEnums.enumDifficulty getLastDifficulty() {
		// With no stored value the default 1 gives Normal, and any other unknown number also gives
		// Normal.
		switch (getIntPref ("lastDifficulty", 1)) {
		case 0:
			return GlobalEnums.enumDifficulty.Easy;
		case 1:
			return GlobalEnums.enumDifficulty.Normal;
		case 2:
			return GlobalEnums.enumDifficulty.Hard;
		}

		return GlobalEnums.enumDifficulty.Normal;
	}

	
	/// <summary>
	/// Pads num on the left with zeros to three characters: 7 gives "007" and 42 gives "042". num
	/// must have at most three characters, counting any minus sign, or Substring gets a negative
	/// length and throws ArgumentOutOfRangeException.
	/// </summary>
	public static string int2String000(int num) {
		string format = "000";
		string val = num + "";
		return format.Substring (0, format.Length - val.Length) + val;
	}

	/// <summary>
	/// Pads to four characters in the same way, so 12 gives "0012".
	/// </summary>
	public static string int2String0000(int num) {
		string format = "0000";
		string val = num + "";
		return format.Substring (0, format.Length - val.Length) + val;
	}

	/// <summary>
	/// Pads to five characters in the same way, so 12 gives "00012".
	/// </summary>
	public static string int2String00000(int num) {
		string format = "00000";
		string val = num + "";
		return format.Substring (0, format.Length - val.Length) + val;
	}
	
	/// <summary>
	/// Cuts elapsed down to whole hundredths and splits it into minutes, seconds and hundredths.
	/// For 125.5 seconds, centi is 12550, minutes is 2, seconds is 550 / 100 = 5 and hundredths is
	/// 50. That gives "02:05.50", or "02:05" without hundredths. Minutes above 99 print with more
	/// digits.
	/// </summary>
	public static string FormatSeconds (float elapsed, bool withHundredths)
	{
		int centi = (int) (elapsed * 100.0f);
		int minutes = centi / 6000;
		int seconds = (centi % 6000) / 100;
		int hundredths = centi % 100;
		if(withHundredths){
			return string.Format("{0:00}:{1:00}.{2:00}", minutes, seconds, hundredths);
		}else{
			return string.Format("{0:00}:{1:00}", minutes, seconds);
		}
	}
}

/// <summary>
/// Stores an array or vector under one SecurePrefs key as a single string joined by a separator.
/// Numbers and booleans use '|', and strings use '\n' unless another separator is given. Each Get
/// method returns an empty array for a missing key; the overloads with a default instead build
/// defaultSize copies of defaultValue.
/// </summary>
public class SecurePrefsX {
	public static bool SetVector3(string key, Vector3 vector) {
		return SetFloatArray(key, new[] { vector.x, vector.y, vector.z });
	}
	
	/// <summary>
	/// Returns Vector3.zero when fewer than three values are stored, including when the key is
	/// missing.
	/// </summary>
	public static Vector3 GetVector3(string key) {
		float[] floatArray = GetFloatArray(key);
		if (floatArray.Length < 3) return Vector3.zero;
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}
	
	/// <summary>
	/// Writes nothing and returns false for an empty array. Otherwise it returns true unless
	/// SecurePrefs throws. Values use their default text, such as "True|False".
	/// </summary>
	public static bool SetBoolArray(string key, params bool[] boolArray) {
		if (boolArray.Length == 0) return false;
		var stringBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < boolArray.Length - 1; i++) stringBuilder.Append(boolArray[i]).Append("|");
		stringBuilder.Append(boolArray[boolArray.Length - 1]);
		try {
			SecurePrefs.SetString(key, stringBuilder.ToString());
		}
		catch (System.Exception) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Each part goes through Convert.ToBoolean, which throws on any text other than true or false
	/// in any letter case.
	/// </summary>
	public static bool[] GetBoolArray(string key) {
		if (SecurePrefs.HasKey(key)) {
			string[] s = SecurePrefs.GetString(key).Split('|');
			bool[] b = new bool[s.Length];
			for (int i = 0; i < s.Length; i++) {
				b[i] = System.Convert.ToBoolean(s[i]);
			}
			return b;
		}
		else return new bool[0];
	}
	
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize) {
		if (SecurePrefs.HasKey(key)) return GetBoolArray(key);
		else {
			bool[] b = new bool[defaultSize];
			for (int i = 0; i < defaultSize; i++) b[i] = defaultValue;
			return b;
		}
	}
	
	/// <summary>
	/// For {1, 2, 3} this builds "1|2|3". Empty input and failures behave as in SetBoolArray.
	/// </summary>
	public static bool SetIntArray(string key, params int[] intArray) {
		if (intArray.Length == 0) return false;
		var stringBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < intArray.Length - 1; i++) stringBuilder.Append(intArray[i]).Append("|");
		stringBuilder.Append(intArray[intArray.Length - 1]);
		try {
			SecurePrefs.SetString(key, stringBuilder.ToString());
		}
		catch (System.Exception) {
			return false;
		}
		return true;
	}
	
	public static int[] GetIntArray(string key) {
		if (SecurePrefs.HasKey(key)) {
			string[] s = SecurePrefs.GetString(key).Split('|');
			int[] b = new int[s.Length];
			for (int i = 0; i < s.Length; i++) {
				b[i] = System.Convert.ToInt32(s[i]);
			}
			return b;
		}
		else return new int[0];
	}
	
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize) {
		if (SecurePrefs.HasKey(key)) return GetIntArray(key);
		else {
			int[] b = new int[defaultSize];
			for (int i = 0; i < defaultSize; i++) b[i] = defaultValue;
			return b;
		}
	}
	
	/// <summary>
	/// Floats are written in the current culture's text form, and GetFloatArray reads them back
	/// with Convert.ToSingle in that same culture.
	/// </summary>
	public static bool SetFloatArray(string key, params float[] floatArray) {
		if (floatArray.Length == 0) return false;
		var stringBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++) stringBuilder.Append(floatArray[i]).Append("|");
		stringBuilder.Append(floatArray[floatArray.Length - 1]);
		try {
			SecurePrefs.SetString(key, stringBuilder.ToString());
		}
		catch (System.Exception) {
			return false;
		}
		return true;
	}
	
	public static float[] GetFloatArray(string key) {
		if (SecurePrefs.HasKey(key)) {
			string[] s = SecurePrefs.GetString(key).Split('|');
			float[] b = new float[s.Length];
			for (int i = 0; i < s.Length; i++) {
				b[i] = System.Convert.ToSingle(s[i]);
			}
			return b;
		}
		else return new float[0];
	}
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize) {
		if (SecurePrefs.HasKey(key)) return GetFloatArray(key);
		else {
			float[] b = new float[defaultSize];
			for (int i = 0; i < defaultSize; i++) b[i] = defaultValue;
			return b;
		}
	}
	
	/// <summary>
	/// Elements must not contain the separator, or they come back as extra elements when the string
	/// is split.
	/// </summary>
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		if (stringArray.Length == 0) return false;
		try {
			SecurePrefs.SetString(key, string.Join (separator.ToString(), stringArray));
		}
		catch (System.Exception) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Uses a newline as the separator. The level saves in GlobalVar rely on this matching
	/// GetStringArray(key).
	/// </summary>
	public static bool SetStringArray(string key, params string[] stringArray) {
		if (!SetStringArray(key, '\n', stringArray)) return false;
		return true;
	}
	
	public static string[] GetStringArray(string key, char separator) {
		if (SecurePrefs.HasKey(key)) {
			
			return SecurePrefs.GetString(key).Split(separator);
		} 
		else return new string[0];
	}
	
	public static string[] GetStringArray(string key) {
		if (SecurePrefs.HasKey(key)) {
			
			return SecurePrefs.GetString(key).Split('\n');
		} 
		else return new string[0];
	}
	
	/// <summary>
	/// When the key exists, it returns exactly what was stored and ignores defaultSize.
	/// </summary>
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		if (SecurePrefs.HasKey(key)) return SecurePrefs.GetString(key).Split(separator);
		else {
			string[] s = new string[defaultSize];
			for (int i = 0; i < defaultSize; i++) s[i] = defaultValue;
			return s;
		}
	}
	
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize) {
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}
	
}
