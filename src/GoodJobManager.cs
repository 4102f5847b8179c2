/*
 * Shows the end-of-level congratulation panel in one of two layouts, each with its own ad call.
 * showMe first hides both roots, then drops the square layout when the square would not fit. It
 * activates the chosen root only if that root is inactive, restarts its CongratsManager animation
 * and calls AdsManager.Show with 1 or 0. GameManager sets GoodJobWithSquare at random for each
 * level.
 */
using UnityEngine;

public class GoodJobManager : MonoBehaviour {

	private static GoodJobManager instance=null;
    public static GoodJobManager Instance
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
	
	public GameObject GoodJobRoot;
	public GameObject GoodJobWithSquareAdsRoot;
	
	
	public bool GoodJobWithSquare=true;
	
	public void showMe()
	{
		hideMe();
		try
		{
			// Converts 300 units at a 160 dpi baseline to pixels; 320 dpi gives 600 px. The square
			// is dropped when this is at least half of Screen.width (integer division).
			float SquareWidthInPixels = 300f * Screen.dpi/160f;
			Debug.Log("WidthSquare : " + SquareWidthInPixels + ", ScreenWidth : " + Screen.width);
			// Mask the square ad if it doesn't fit on the screen
			if(SquareWidthInPixels >= (Screen.width / 2)) GoodJobWithSquare = false;
		}
		catch(UnityException)
		{
			// Any UnityException while measuring falls back to the plain layout.
			GoodJobWithSquare = false;
		}
		
		if(GoodJobWithSquare)
		{
			if(!GoodJobWithSquareAdsRoot.activeSelf) 
			{
				NGUITools.SetActive(GoodJobWithSquareAdsRoot, true);
				GoodJobWithSquareAdsRoot.GetComponent<CongratsManager>().ResetAndPlayCongrats();
				AdsManager.Show(1);
			}
			
		}
		else // bad solution for gif square
		{
			if(!GoodJobRoot.activeSelf) 
			{
				NGUITools.SetActive(GoodJobRoot, true);
				GoodJobRoot.GetComponent<CongratsManager>().ResetAndPlayCongrats();
				AdsManager.Show(0);
			}
		}
	}
	
	public void hideMe()
	{
		if(GoodJobRoot.activeSelf) 
		{
			NGUITools.SetActive(GoodJobRoot, false);
		}
		
		if(GoodJobWithSquareAdsRoot.activeSelf)
		{
			NGUITools.SetActive(GoodJobWithSquareAdsRoot, false);
		}
	}
	
}
