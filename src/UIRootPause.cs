using UnityEngine;

public class UIRootPause : MonoBehaviour {
	
	public bool mmusiaIsOpen = false;
	
	// Event from MMUSIA's library
	void MMUSIAListOpen(){
		// The list-open and list-close handlers are called by name from the library, so renaming
		// them stops them firing.
		AdsManager.Hide(); // Hide banner when mmusia menu open
		mmusiaIsOpen = true;
	}
	// Event from MMUSIA's library
	void MMUSIAListClose(){
		mmusiaIsOpen = false;
	}
	
	void Start () {
	
	}
	
	void Update () {
		
		// escape - physical device "pause"
        if (Input.GetKeyDown(KeyCode.Escape)) {
			// Back is ignored while that list is open, so the key does not also resume the game
			// beneath it.
			if ( mmusiaIsOpen ) return;
            if (GameManager.Instance) GameManager.Instance.ResumeGame();
            else SquareGameManager.Instance.ResumeGame();
        }
		
	}
}
