// Host side: the typed commands of the start program (and the same calls for the tests), run on the
// engine stand-in's frames at 30 frames per second of game time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Commands
{
	public const float Step = 1f / 30f;

	static int Frames(float seconds)
	{
		return Math.Max(0, (int)Math.Round(seconds / Step));
	}

	public static void Wait(float seconds)
	{
		for (int i = Frames(seconds); i > 0; i--) Host.Frame(Step);
	}

	public static void Key(KeyCode k)
	{
		Host.KeyDown(k);
		Host.Frame(Step);
		Host.KeyUp(k);
		Host.Frame(Step);
	}

	public static void Hold(KeyCode k, float seconds)
	{
		Host.KeyDown(k);
		Wait(seconds);
		Host.KeyUp(k);
		Host.Frame(Step);
	}

	// Taps the active object named name (a name or a path as GameObject.Find takes; of several, the
	// first whose collider takes taps): it gets OnClick, then a frame runs.
	public static void Click(string name)
	{
		GameObject go = null;
		foreach (var o in new List<GameObject>(Host.Objects))
			if (o.activeInHierarchy && Matches(o, name) && (go == null || (!Hit(go) && Hit(o)))) go = o;
		if (go == null) throw new CommandException("no active object named " + name);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Frame(Step);
	}

	// A finger at the screen centre moves by (dx, dy) pixels each frame for that long, then lifts.
	public static void Drag(float dx, float dy, float seconds)
	{
		FingerGestures.BeginDrag(new Vector2(Screen.width / 2f, Screen.height / 2f));
		for (int i = Frames(seconds); i > 0; i--)
		{
			FingerGestures.MoveDrag(new Vector2(dx, dy));
			Host.Frame(Step);
		}
		FingerGestures.EndDrag();
		Host.Frame(Step);
	}

	public static void Swipe(FingerGestures.SwipeDirection d, float velocity)
	{
		FingerGestures.Swipe(d, velocity);
		Host.Frame(Step);
	}

	public static void Background()
	{
		Host.ApplicationPause(true);
		Host.Frame(Step);
		Host.ApplicationPause(false);
		Host.Frame(Step);
	}

	// A button, or a tile whose button a script removed (it keeps its collider).
	static bool Tappable(GameObject go)
	{
		return On(go.GetComponent<UIButton>()) || go.GetComponent<BoxCollider>() != null;
	}

	static bool Matches(GameObject go, string path)
	{
		var t = go.transform;
		var parts = path.Trim('/').Split('/');
		for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
			if (t == null || t.gameObject.name != parts[i]) return false;
		return !path.StartsWith("/") || t == null;
	}

	// Taps reach it: no collider, or an enabled one (the cube's side faces have theirs off).
	static bool Hit(GameObject go)
	{
		var c = go.GetComponent<BoxCollider>();
		return c == null || c.enabled;
	}

	static bool On(Behaviour b)
	{
		return b != null && b.enabled;
	}

	// What the screen shows: each active UI element with its path and its text, sprite or texture (the
	// widgets inside a button on the button's line), then the Euler angles of the picture's six layers.
	public static string Look()
	{
		var lines = new Dictionary<GameObject, string>();
		var order = new List<GameObject>();
		foreach (var go in new List<GameObject>(Host.Objects))
		{
			if (!go.activeInHierarchy) continue;
			var l = go.GetComponent<UILabel>();
			var s = go.GetComponent<UISprite>();
			var t = go.GetComponent<UITexture>();
			string w = (On(l) ? " label \"" + l.text + "\"" : "") + (On(s) ? " sprite " + s.spriteName : "")
				+ (On(t) ? " texture " + (t.mainTexture == null ? "none" : t.mainTexture.name) : "");
			var key = go;
			for (var p = go.transform; p != null; p = p.parent)
				if (Tappable(p.gameObject)) { key = p.gameObject; break; }
			if (w == "" && key != go) continue;
			if (w == "" && !Tappable(go)) continue;
			if (!lines.ContainsKey(key))
			{
				order.Add(key);
				lines[key] = Host.PathOf(key) + (On(key.GetComponent<UIButton>()) && Hit(key) ? " [button]" : "");
			}
			lines[key] += key == go ? w : (" " + go.name + ":" + w);
		}
		var sb = new StringBuilder("screen: " + Host.LoadedScene + "\n");
		foreach (var go in order) sb.Append("  ").Append(lines[go]).Append('\n');
		int n = 0;
		foreach (var layer in Layers())
		{
			n++;
			if (layer == null) continue;
			var e = layer.localRotation.eulerAngles;
			sb.AppendFormat(CultureInfo.InvariantCulture, "  layer {0} {1} euler ({2:F1}, {3:F1}, {4:F1})\n", n, Host.PathOf(layer.gameObject), Z(e.x), Z(e.y), Z(e.z));
		}
		return sb.ToString();
	}

	// The six layers: the targets MoveManager / SquareMoveManager turn, else PlaneManager3's containers.
	static IEnumerable<Transform> Layers()
	{
		if (MoveManager.Instance)
		{
			var m = MoveManager.Instance;
			return new[] { m.target, m.target2, m.target3, m.target4, m.target5, m.target6 };
		}
		if (SquareMoveManager.Instance)
		{
			var m = SquareMoveManager.Instance;
			return new[] { m.target, m.target2, m.target3, m.target4, m.target5, m.target6 };
		}
		if (PlaneManager3.Instance)
		{
			var p = PlaneManager3.Instance;
			var l = new List<Transform>();
			foreach (var c in new[] { p.container, p.container2, p.container3, p.container4, p.container5, p.container6 })
				l.Add(c ? c.transform : null);
			return l;
		}
		return new Transform[0];
	}

	static float Z(float v)
	{
		return Math.Abs(v) < 0.05f ? 0f : v;
	}

	static float F(string s)
	{
		float f;
		if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new CommandException("not a number: " + s);
		return f;
	}

	static T Parse<T>(string s) where T : struct
	{
		T v;
		if (!Enum.TryParse(s, true, out v)) throw new CommandException("unknown " + typeof(T).Name + " " + s);
		return v;
	}

	static readonly Dictionary<string, int> Args = new Dictionary<string, int>
		{ { "wait", 1 }, { "key", 1 }, { "hold", 2 }, { "click", 1 }, { "drag", 3 }, { "swipe", 2 } };

	// Runs one typed line; false when the program should stop (quit, or the game asked to quit).
	public static bool Execute(string line)
	{
		var a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		try
		{
			string c = a[0].ToLowerInvariant();
			int n;
			if (Args.TryGetValue(c, out n) && a.Length <= n) throw new CommandException(c + ": missing argument");
			switch (c)
			{
				case "wait": Wait(F(a[1])); break;
				case "key": Key(Parse<KeyCode>(a[1])); break;
				case "hold": Hold(Parse<KeyCode>(a[1]), F(a[2])); break;
				case "click": Click(line.Trim().Substring(5).Trim()); break;
				case "drag": Drag(F(a[1]), F(a[2]), F(a[3])); break;
				case "swipe": Swipe(Parse<FingerGestures.SwipeDirection>(a[1]), F(a[2])); break;
				case "background": Background(); break;
				case "look": Console.Out.Write(Look()); break;
				case "quit": return false;
				default: throw new CommandException("unknown command " + a[0]);
			}
		}
		catch (CommandException e)
		{
			Console.Out.WriteLine("error: " + e.Message);
		}
		catch (Exception e)
		{
			Console.Out.WriteLine("error: " + e);
		}
		return !Host.QuitRequested;
	}

}

public class CommandException : Exception
{
	public CommandException(string message) : base(message) { }
}
