using UnityEngine;

/// <summary>
/// Scene component for the glass-breaking moment between two pictures, called at the end of every
/// level load. It plays the glass sound; nothing is drawn here.
/// </summary>
public class ScreenBreaker : MonoBehaviour {

	private static ScreenBreaker instance = null;
	public static ScreenBreaker Instance {
		get { return instance; }
	}

	void Awake() {
		instance = this;
	}

	public void createSceneBreak() {
		AudioManager.Instance.playSound(GlobalEnums.enumSound.glass);
	}
}
