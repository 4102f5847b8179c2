using UnityEngine;

/// <summary>
/// Scene component measuring the frame rate: frames and time are counted in Update, and every
/// half second their ratio becomes the average. Until the first measure it gives 0, which the
/// callers (below 5) skip.
/// </summary>
public class FPSCounter : MonoBehaviour {

	private static FPSCounter instance = null;
	public static FPSCounter Instance {
		get { return instance; }
	}

	public float measureInterval = 0.5f;

	private int frames = 0;
	private float elapsed = 0f;
	private float avgFps = 0f;

	void Awake() {
		instance = this;
	}

	void Update() {
		frames++;
		elapsed += Time.deltaTime;
		if (elapsed >= measureInterval) {
			avgFps = frames / elapsed;
			frames = 0;
			elapsed = 0f;
		}
	}

	public float getAvgFps() {
		return avgFps;
	}
}
