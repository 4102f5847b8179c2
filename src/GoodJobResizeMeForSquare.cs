/*
 * At start, sets this object's widget right-anchor offset from screen width and density, capped at
 * 640, and leaves it unchanged when the device reports no DPI.
 */
using UnityEngine;

public class GoodJobResizeMeForSquare : MonoBehaviour {
    private UIWidget wid;
    public UIWidget btnRetry;
    public UIWidget btnMenu;
    public UIWidget btnNext;

    void Start () {
        wid = GetComponent<UIWidget>();

        if (Screen.dpi > 0) {
		    Debug.Log("Screen.width : " + Screen.width);
		    // Example: width 1280 and dpi 320 give (1280 - 600) * 1 = 680, so the cap of 640
		    // applies.
		    int maxWidth = (int)((Screen.width - 300f * (Screen.dpi / 160.0f)) * (1280.0f / (float)Screen.width));

		    if(maxWidth < 640) {
			    wid.rightAnchor.absolute = maxWidth;
		    }
		    else {
			    wid.rightAnchor.absolute = 640;
		    }
        }
    }

    void Update () {
	}
}
