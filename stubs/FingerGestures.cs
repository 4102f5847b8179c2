// Stand-in for the FingerGestures touch library (not the library itself): the static events the scripts
// subscribe to, raised by the host's BeginDrag / MoveDrag / EndDrag / Swipe (finger 0).
using System;
using UnityEngine;

public static class FingerGestures {
	public enum SwipeDirection { None, Left, Right, Up, Down }

	public static event Action<Vector2, Vector2> OnDragMove;
	public static event Action<int, Vector2, SwipeDirection, float> OnFingerSwipe;
	public static event Action<int, Vector2, Vector2> OnFingerDragBegin;
	public static event Action<int, Vector2, Vector2> OnFingerDragMove;
	public static event Action<int, Vector2> OnFingerDragEnd;

	static Vector2 pos;

	public static void BeginDrag(Vector2 position) {
		pos = position;
		OnFingerDragBegin?.Invoke(0, pos, pos);
	}

	public static void MoveDrag(Vector2 delta) {
		pos = pos + delta;
		OnFingerDragMove?.Invoke(0, pos, delta);
		OnDragMove?.Invoke(pos, delta);
	}

	public static void EndDrag() {
		OnFingerDragEnd?.Invoke(0, pos);
	}

	public static void Swipe(SwipeDirection direction, float velocity) {
		OnFingerSwipe?.Invoke(0, new Vector2(Screen.width / 2f, Screen.height / 2f), direction, velocity);
	}
}
