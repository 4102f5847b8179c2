// Stand-in for the NGUI UI kit (not the kit itself): widgets that hold what the scripts set and read,
// tweens that really run, and the NGUITools helpers the scripts call. Written from the callers in src/.
using System;
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public class Anchor { public int absolute; }
	public Color color = Color.white;
	public int width;
	public Anchor rightAnchor = new Anchor();
}

public class UILabel : UIWidget {
	public enum Effect { None, Shadow, Outline }
	public string text = "";
	public Effect effectStyle;
	public Vector2 effectDistance;
	public Color effectColor = Color.black;
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
	public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour { }
public class UIButton : MonoBehaviour { }
public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour {
	public UIScrollView scrollView;
}

public class UIRoot : MonoBehaviour {
	public int activeHeight = 720;
}

// While enabled, moves tweenFactor toward the end of its direction by deltaTime / duration, applies
// the curve's blend of from and to, and disables itself at the end.
public abstract class TweenBase : MonoBehaviour {
	public float duration = 1f;
	public AnimationCurve animationCurve = new AnimationCurve();
	public float tweenFactor;
	Direction direction = Direction.Forward;

	protected abstract void Sample(float t);

	public void Play(bool forward = true) {
		direction = forward ? Direction.Forward : Direction.Reverse;
		enabled = true;
	}

	public void ResetToBeginning() {
		tweenFactor = direction == Direction.Forward ? 0f : 1f;
		Sample(animationCurve.Evaluate(tweenFactor));
	}

	void Update() {
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		tweenFactor = Math.Clamp(tweenFactor + (int)direction * step, 0f, 1f);
		Sample(animationCurve.Evaluate(tweenFactor));
		if (tweenFactor == (direction == Direction.Forward ? 1f : 0f)) enabled = false;
	}
}

public class TweenPosition : TweenBase {
	public Vector3 from, to;
	protected override void Sample(float t) { transform.localPosition = from + (to - from) * t; }
}

public class TweenRotation : TweenBase {
	public Vector3 from, to;
	protected override void Sample(float t) {
		Vector3 e = from + (to - from) * t;
		transform.localRotation = Quaternion.Euler(e.x, e.y, e.z);
	}
}

public static class NGUITools {
	public static void PlaySound(AudioClip clip) {
		if (clip != null) Console.Out.WriteLine("audio: " + clip.name);
	}

	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		return go;
	}

	public static GameObject GetRoot(GameObject go) {
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.GetComponent<UIRoot>() != null) return t.gameObject;
		return null;
	}
}
