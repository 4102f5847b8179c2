/*
 * Records which levels have had a hint and allows one free hint per day, storing both in
 * SecurePrefs. givenHint holds level numbers as strings and is saved as one comma-joined string.
 * lastHintDate is stored as a round-trip ("o") timestamp. CanGetHint allows a hint when all hints
 * were bought or a day has passed since lastHintDate, and nextHintTime formats the time still to
 * wait.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class HintManager : MonoBehaviour
{
    public List<string> givenHint;     // niveaux pour lesquels on a validé la dernière image en order chronologique
	public string lastHintDate=String.Empty; // date du dernier hint donné

	private static HintManager instance=null;
    public static HintManager Instance
    {
		get { return instance; }
	}
	
	void Awake() {
		if (instance != null && instance != this)
		{
			GameObject.Destroy(this);
			GameObject.Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
	}

	void Start ()
	{
		loadHintGiven();
	}

	void Update ()
	{

	}

    private void loadHintGiven()
    {
		if(givenHint!=null) {
			givenHint.Clear();
			givenHint=null;
		}

		// The default is two days ago, so a first run can get a hint straight away.
		lastHintDate = SecurePrefs.GetString("lastHintDate",DateTime.Now.AddDays(-2).ToString("o"));

		givenHint = new List<string>();
		string hintGiven = SecurePrefs.GetString("givenHint",String.Empty);
		if (!String.IsNullOrEmpty(hintGiven))
		{
			string[] hint = hintGiven.Split(",".ToCharArray());
			for (int i = 0; i < hint.Length; i++)
			{
				givenHint.Add(hint[i]);
			}
		}		
    }

	public bool isAlreadyGivenHint(int levelNum)
	{
		if(givenHint==null)
			loadHintGiven();

		// Compares strings, so level 7 matches the stored "7".
		return (givenHint.Contains(levelNum.ToString()));
	}
	
	public void addHint(int levelNum) {
		if(givenHint==null)
			loadHintGiven();

		// A repeated level returns here, leaving both the saved list and lastHintDate unchanged.
		if(givenHint.Contains(levelNum.ToString()))
			return;

		givenHint.Add(levelNum.ToString());

		StringBuilder stringBuilder = new StringBuilder();
		for(int i=0 ; i < givenHint.Count ; i ++)
		{
			if (i > 0)
			{
				stringBuilder.Append(",");
			}
			stringBuilder.Append(givenHint[i].ToString());
		}
		// The whole list is rewritten on each add, so [3,7] plus 12 is saved as "3,7,12".
		SecurePrefs.SetString("givenHint", stringBuilder.ToString());

		lastHintDate = DateTime.Now.ToString("o");
		SecurePrefs.SetString("lastHintDate", lastHintDate);
	}
	
	public bool CanGetHint() {
		if(String.IsNullOrEmpty(lastHintDate))
			loadHintGiven();

		// Feature "Buy All HINT"
		if(LevelsManager.Instance.BoughtAllHints) {
			Debug.LogWarning("UNLIMITED HINT");
			return true;
		}

		// The check is strict: a hint taken yesterday at 10:00 allows another only after 10:00
		// today.
		if(DateTime.Parse(lastHintDate).AddDays(1) < DateTime.Now)
			return true;
		return false;
	}
	
	public string nextHintTime() {
		DateTime dateNow = DateTime.Now;
		DateTime datenextHint = DateTime.Parse(lastHintDate).AddDays(1);
		TimeSpan diffHours = datenextHint.Subtract (dateNow);
		
		// Only the hours, minutes and seconds of the gap are used; a gap of 2 h 5 m 9 s is built
		// from 2, 5 and 9.
		return Common.int2String00(diffHours.Hours)+":"+Common.int2String00(diffHours.Minutes)+":"+Common.int2String00(diffHours.Seconds);
	}
}
