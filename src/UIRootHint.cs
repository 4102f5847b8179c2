/*
 * Shows the ask-hint panel or the no-more-hint panel based on HintManager. While no hint is
 * available, it updates the next-hint time every frame; OnEnable and showRightPanel refresh
 * canGetHint.
 */
using UnityEngine;

public class UIRootHint : MonoBehaviour {
	
	public UIPanel PanelAskHint;
	public UIPanel PanelNoMoreHint;
	
	public GameObject btnGetUnlimitedHintInAskHints;
	public GameObject lbl1HintByHourInAskHints;
	
	public UILabel lblNextHint;
	private bool canGetHint = false;
	
	void Start () {
	
	}
	private void Update(){
		if (gameObject.activeSelf && !canGetHint ){
			lblNextHint.text = string.Format("Next : {0}",HintManager.Instance.nextHintTime());
		}
	}
	private void OnEnable () {
		canGetHint = HintManager.Instance.CanGetHint();
	}
	
	public void showRightPanel(){
		canGetHint = HintManager.Instance.CanGetHint();
		// A hint already given for the current level still opens the ask panel.
		if (canGetHint || HintManager.Instance.isAlreadyGivenHint(GlobalVar.Instance.currentLoadedLevelIdx)){
			PanelAskHint.gameObject.SetActive(true);
			PanelNoMoreHint.gameObject.SetActive(false);
			
			// After all hints are bought, the unlimited-hint button and hourly label are hidden.
			if ( LevelsManager.Instance.BoughtAllHints ) { 
			
				lbl1HintByHourInAskHints.SetActive(false);
				btnGetUnlimitedHintInAskHints.SetActive(false);
			}

		} else {
			PanelAskHint.gameObject.SetActive(false);
			PanelNoMoreHint.gameObject.SetActive(true);
		}
	}
}
