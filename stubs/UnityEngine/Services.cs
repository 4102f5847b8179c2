// Stand-in for the game engine's UnityEngine API (not the engine itself): screen, time, application,
// log, saved preferences, resources, keys and downloads. Settings come from environment variables, read
// each time they are needed; output lines go to Console.Out, looked up at each write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SkiaSharp;

namespace UnityEngine
{
	static class EngineSettings
	{
		internal static string Get(string name) { return Environment.GetEnvironmentVariable(name); }
		internal static string DataDir()
		{
			string dir = Get("GAME_DATA_DIR");
			return Path.GetFullPath(string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), ".game", "data") : dir);
		}
		internal static float Number(string name, float fallback)
		{
			float v;
			return float.TryParse(Get(name), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : fallback;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// With no setting, the screen is always 1280 by 720 at 160 dpi, whereas Unity reports the
		/// real display.
		/// </summary>
		public static int width { get { return (int)EngineSettings.Number("GAME_SCREEN_WIDTH", 1280); } }
		public static int height { get { return (int)EngineSettings.Number("GAME_SCREEN_HEIGHT", 720); } }
		public static float dpi { get { return EngineSettings.Number("GAME_SCREEN_DPI", 160); } }
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.deltaTime; } }
		public static float time { get { return (float)Host.time; } }
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string dir = EngineSettings.DataDir();
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void LoadLevel(int index) { Host.LoadLevel(index); }
		/// <summary>
		/// Loads at once through Host.LoadLevel and returns nothing, unlike Unity, whose
		/// LoadLevelAsync loads in the background and returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(string name) { Host.LoadLevel(name); }
		public static void Quit() { Host.QuitRequested = true; }
		/// <summary>
		/// Only prints the address; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("url: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("error: " + message); }
	}

	// Kept in prefs.txt under persistentDataPath: one `kind<TAB>key<TAB>value` line per key, escaped;
	// read on first use, when the data folder changes and on Host.Reset; written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(EngineSettings.DataDir(), "prefs.txt"); } }

		internal static void Reload() { loadedFrom = null; values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				string file = FilePath;
				if (values != null && file == loadedFrom) return values;
				values = new Dictionary<string, object>();
				loadedFrom = file;
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						int n;
						if (p[0] == "i" && int.TryParse(p[2], out n)) values[Unescape(p[1])] = n;
						else if (p[0] == "s") values[Unescape(p[1])] = Unescape(p[2]);
					}
				return values;
			}
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Values)
				sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "prefs.txt"), sb.ToString());
		}

		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					c = n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// A TextAsset for the file <root>/<path>.<any extension>, or null.
		public static Object Load(string path, Type type)
		{
			// Any type that a TextAsset cannot be assigned to gives null here, unlike Unity, which
			// also loads textures, prefabs and other assets.
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			string root = EngineSettings.Get("GAME_RESOURCES_DIR");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(AppContext.BaseDirectory, "Resources");
			string full = Path.Combine(root, path), dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, name + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
				if (Path.GetFileNameWithoutExtension(f) == name)
					return new TextAsset { name = name, text = File.ReadAllText(f), bytes = File.ReadAllBytes(f) };
			return null;
		}
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.GetKey(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.GetKeyDown(key); }
		public static bool GetKeyDown(string name) { return Host.GetKeyDown(ToKey(name)); }

		static KeyCode ToKey(string name)
		{
			switch (name)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			KeyCode k;
			// An unknown key name gives KeyCode.None here, whereas Unity throws an
			// ArgumentException.
			return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
		}
	}

	// A download: a file: address gives its PNG or JPEG picture as a texture. Anything else fails as the
	// engine's does: error holds why, and texture is a small placeholder, never null.
	public class WWW
	{
		public readonly string url;
		public Texture2D texture { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// Always true, because the constructor finishes the whole load before returning, whereas
		/// Unity's WWW downloads in the background.
		/// </summary>
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (url == null || !url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) throw new IOException("cannot reach " + url);
				using (SKBitmap bmp = SKBitmap.Decode(new Uri(url).LocalPath))
				{
					if (bmp == null) throw new IOException("no picture at " + url);
					int w = bmp.Width, h = bmp.Height;
					var colors = new Color[w * h];
					SKColor[] px = bmp.Pixels;
					for (int y = 0; y < h; y++)
						for (int x = 0; x < w; x++)
						{
							SKColor p = px[y * w + x];
							colors[(h - 1 - y) * w + x] = new Color(p.Red / 255f, p.Green / 255f, p.Blue / 255f, p.Alpha / 255f);
						}
					texture = new Texture2D(w, h) { name = Path.GetFileNameWithoutExtension(new Uri(url).LocalPath) };
					texture.SetPixels(colors);
				}
			}
			catch (Exception e)
			{
				error = e.Message;
				texture = new Texture2D(8, 8) { name = "placeholder" };
			}
		}
	}

	public class WWWForm
	{
		public readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		/// <summary>
		/// fileName is ignored here; Unity sends it as the file name of the uploaded part.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { files[fieldName] = contents; }
	}
}
