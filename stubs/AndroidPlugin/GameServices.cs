// Stand-in for the phone plugin's game services and its event receiver (not the services themselves).
// Sign-in is kept in the data folder (signed-in.txt). Cloud slots live in the server folder:
// <server>/cloud/slot<key>.bin (the data) and <server>/cloud/slot<key>.version (its version number);
// this device's last known version of each slot is in <data>/cloud-known.txt ("key version" lines),
// so two data folders on one server folder act as two phones on one account.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AndroidPlugin
{
	// The plugin's receiver of events; the stand-ins call the live one at the time of the call (none: nothing is called).
	public class EventHandler : MonoBehaviour
	{
		public virtual void Mmusia_onAsk4RateClickYes() { }
		public virtual void Mmusia_onAsk4RateClickNeverAgain() { }
		public virtual void Mmusia_onAsk4RateClickLater() { }
		public virtual void Mmusia_AppOfTheDayReady(string key) { }
		public virtual void GameServices_onSignInSucceeded() { }
		public virtual void GameServices_onSignInCanceled() { }
		public virtual void GameServices_onSignInFailed() { }
		public virtual void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData) { }
		public virtual void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data) { }

		internal static EventHandler Live()
		{
			foreach (GameObject go in Host.Objects) {
				EventHandler h = go.GetComponent<EventHandler>();
				if (h) return h;
			}
			return null;
		}
	}

	public static class GameServices
	{
		static string SignedFile { get { return Path.Combine(StandIn.DataDir, "signed-in.txt"); } }

		public static bool isSignedIn() { return File.Exists(SignedFile); }

		public static void signIn()
		{
			StandIn.Save(SignedFile, "signed in");
			StandIn.Say("plugin: sign in");
			EventHandler h = EventHandler.Live();
			if (h) h.GameServices_onSignInSucceeded();
		}

		public static void signOut()
		{
			File.Delete(SignedFile);
			StandIn.Say("plugin: sign out");
		}

		public static class AppState
		{
			static string Slot(int key, string ext) { return Path.Combine(StandIn.ServerDir, "cloud", "slot" + key + ext); }
			static string KnownFile { get { return Path.Combine(StandIn.DataDir, "cloud-known.txt"); } }
			static bool Exists(int key) { return File.Exists(Slot(key, ".bin")); }
			static int ServerVersion(int key) { return Exists(key) ? int.Parse(File.ReadAllText(Slot(key, ".version")).Trim()) : 0; }

			static Dictionary<int, int> Known()
			{
				Dictionary<int, int> known = new Dictionary<int, int>();
				if (File.Exists(KnownFile))
					foreach (string line in File.ReadAllLines(KnownFile)) {
						string[] kv = line.Split(' ');
						if (kv.Length == 2) known[int.Parse(kv[0])] = int.Parse(kv[1]);
					}
				return known;
			}

			static void Remember(int key, int version)
			{
				Dictionary<int, int> known = Known();
				known[key] = version;
				List<string> lines = new List<string>();
				foreach (KeyValuePair<int, int> kv in known) lines.Add(kv.Key + " " + kv.Value);
				StandIn.Save(KnownFile, string.Join("\n", lines) + "\n");
			}

			static void Store(int key, byte[] data)
			{
				int version = ServerVersion(key) + 1;
				Directory.CreateDirectory(Path.GetDirectoryName(Slot(key, ".bin")));
				File.WriteAllBytes(Slot(key, ".bin"), data);
				File.WriteAllText(Slot(key, ".version"), version.ToString());
				Remember(key, version);
				StandIn.Say("plugin: cloud save slot " + key + " version " + version);
			}

			public static void load(int key)
			{
				byte[] data = Exists(key) ? File.ReadAllBytes(Slot(key, ".bin")) : null;
				Remember(key, ServerVersion(key));
				StandIn.Say("plugin: cloud load slot " + key);
				EventHandler h = EventHandler.Live();
				if (h) h.GameServices_onStateLoaded(0, key, data);
			}

			public static void updateImmediate(int key, byte[] data)
			{
				int server = ServerVersion(key);
				int known;
				if (Exists(key) && (!Known().TryGetValue(key, out known) || known != server)) {
					StandIn.Say("plugin: cloud conflict slot " + key + " version " + server);
					EventHandler h = EventHandler.Live();
					if (h) h.GameServices_onStateConflict(key, server.ToString(), data, File.ReadAllBytes(Slot(key, ".bin")));
					return;
				}
				Store(key, data);
			}

			// The service answers a resolve by loading the resolved copy back, as a load of that slot.
			public static void resolve(int key, string version, byte[] data) { Store(key, data); load(key); }
		}
	}
}
