/*
 * Each frame, sets this widget's width to the root's screen-proportional width minus 300.
 */
using UnityEngine;

public class SAMESIZE : MonoBehaviour {

	void Update () {
		// Example: activeHeight 720 at 1920x1080 gives 720*1920/1080-300 = 980.
		this.GetComponent<UIWidget> ().width = NGUITools.GetRoot (this.gameObject).GetComponent<UIRoot> ().activeHeight*Screen.width/Screen.height-300;
	}
}
