// Stand-in for the game engine's UnityEngine API (not the engine itself): the host's side of the engine,
// used by the start program and the tests: scenes, the frame loop, key input, activation and destruction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static int frameCount;
		internal static bool inFrame, inEndOfFrame;
		internal static double time;
		internal static float deltaTime;
		static int pendingLoad = -1;
		static bool loading;

		public static bool QuitRequested { get; internal set; }
		public static string LoadedScene { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return objects.FindAll(o => !o.destroyed); } }

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			return path;
		}

		// Every object goes at once (its scripts get OnDisable), the rest of the state starts afresh.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			routines.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			held.Clear();
			pressed.Clear();
			down.Clear();
			time = 0;
			deltaTime = 0;
			frameCount = 0;
			pendingLoad = -1;
			inFrame = inEndOfFrame = loading = false;
			LoadedScene = null;
			QuitRequested = false;
			PlayerPrefs.Reload();
		}

		public static void KeyDown(KeyCode key) { held.Add(key); pressed.Add(key); }
		public static void KeyUp(KeyCode key) { held.Remove(key); }
		internal static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		internal static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

		public static void Frame(float dt)
		{
			if (inFrame) throw new InvalidOperationException("Host.Frame called inside a frame");
			frameCount++;
			inFrame = true;
			deltaTime = dt;
			time += dt;
			down = new HashSet<KeyCode>(pressed);
			pressed.Clear();
			try
			{
				foreach (MonoBehaviour b in Behaviours())
					if (b.live && !b.started && b.bornFrame < frameCount && b.gameObject.activeInHierarchy)
					{
						b.started = true;
						ScriptMessages.Call(b, "Start", null, false);
					}
				// Only Start, Update and LateUpdate are sent in a frame; unlike Unity, no
				// FixedUpdate or OnGUI call is ever made.
				foreach (MonoBehaviour b in Behaviours()) if (b.live && b.started) ScriptMessages.Call(b, "Update", null, false);
				StepRoutines(false);
				foreach (MonoBehaviour b in Behaviours()) if (b.live && b.started) ScriptMessages.Call(b, "LateUpdate", null, false);
				inEndOfFrame = true;
				StepRoutines(true);
				inEndOfFrame = false;
				FlushDestroys();
			}
			finally { inFrame = inEndOfFrame = false; }
			RunPendingLoads();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void StepRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray()) if (c.Ready(endOfFrame)) c.Step();
			routines.RemoveAll(c => c.done);
		}

		static void Broadcast(string message, object value)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.gameObject.activeInHierarchy) ScriptMessages.Call(b, message, value, true);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// Brings every script of go's hierarchy (or the one component) in line with its object's activity:
		// Awake once when first active, OnEnable / OnDisable when it starts or stops running.
		internal static void Refresh(Object o)
		{
			Component one = o as Component;
			GameObject go = one ? one.gameObject : (GameObject)o;
			if (!go) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in one ? new[] { one } : go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (!b || b.gameObject != go) continue;
				if (active && !b.awoken) { b.awoken = true; ScriptMessages.Call(b, "Awake", null, false); }
				bool run = b && b.enabled && go.activeInHierarchy;
				if (run && !b.live) { b.live = true; ScriptMessages.Call(b, "OnEnable", null, false); }
				else if (!run && b.live) { b.live = false; ScriptMessages.Call(b, "OnDisable", null, false); }
				if (!go.activeInHierarchy) StopRoutines(b);
			}
			if (one) return;
			foreach (Transform t in go.transform) Refresh(t.gameObject);
		}

		static void StopRoutines(MonoBehaviour b)
		{
			foreach (Coroutine c in routines) if (c.owner == b) c.done = true;
		}

		internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

		static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go)
			{
				foreach (Transform t in go.transform) DestroyNow(t.gameObject);
				// Scripts get OnDisable but never OnDestroy here, unlike Unity, which sends
				// OnDestroy to destroyed scripts that had awoken.
				foreach (Component k in go.components.ToArray()) Disable(k);
				foreach (Component k in go.components) k.destroyed = true;
				go.transform.SetParentRaw(null);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (c && !(c is Transform))
			{
				Disable(c);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else if (!c) o.destroyed = true;
		}

		static void Disable(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (!b) return;
			StopRoutines(b);
			if (b.live) { b.live = false; ScriptMessages.Call(b, "OnDisable", null, false); }
		}

		internal static void LoadLevel(string name)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) Debug.LogError("Level '" + name + "' is not registered");
			else LoadLevel(i);
		}

		internal static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " is not registered"); return; }
			pendingLoad = index;
			if (!inFrame && !loading) RunPendingLoads();
		}

		static void RunPendingLoads()
		{
			loading = true;
			try
			{
				while (pendingLoad >= 0)
				{
					int index = pendingLoad;
					pendingLoad = -1;
					foreach (GameObject go in objects.ToArray())
						if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
					LoadedScene = scenes[index].Key;
					scenes[index].Value();
					FlushDestroys();
					Broadcast("OnLevelWasLoaded", index);
					FlushDestroys();
				}
			}
			finally { loading = false; }
		}
	}
}
