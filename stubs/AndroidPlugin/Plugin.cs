// Stand-in for the phone plugin (not the plugin itself): device facts (Core), billing (Inapp), ads (AdsManager),
// the app-of-the-day button (AppOfTheDay) and the plugin's calls (PluginScript). Each visible or outgoing call writes one line.
using System;
using System.IO;
using UnityEngine;

namespace AndroidPlugin
{
	// Shared by the service stand-ins: settings (environment variables, read at each use), folders and output lines.
	internal static class StandIn
	{
		public static string Env(string name, string def)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? def : v;
		}
		public static bool Flag(string name)
		{
			string v = Env(name, "false");
			return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
		}
		public static string DataDir { get { return Path.GetFullPath(Env("GAME_DATA_DIR", ".game/data")); } }
		public static string ServerDir { get { return Path.GetFullPath(Env("GAME_SERVER_DIR", ".game/server")); } }
		public static void Save(string file, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, text);
		}
		public static void Say(string line) { Console.Out.WriteLine(line); }
	}

	public static class Core
	{
		public static int getAndroidSDKVersion() { return int.Parse(StandIn.Env("GAME_SDK_VERSION", "19")); }
		public static bool IsAmazon() { return StandIn.Flag("GAME_AMAZON"); }
	}

	// Billing answers unpaid: nothing is bought, nothing is restored.
	public static class Inapp
	{
		public static void purchaseItem(string sku, string tag) { StandIn.Say("billing: purchase " + sku); }
		public static void loadPurchaseDetails() { StandIn.Say("billing: restore"); }
	}
}

public static class AdsManager
{
	public static bool active { get; private set; }
	public static void Hide() { active = false; AndroidPlugin.StandIn.Say("ads: hide"); }
	public static void Show() { active = true; AndroidPlugin.StandIn.Say("ads: show"); }
	public static void Show(int kind) { active = true; AndroidPlugin.StandIn.Say("ads: show " + kind); }
}

public class AppOfTheDay : MonoBehaviour
{
	public void AppOfTheDayReady(string key) { AndroidPlugin.StandIn.Say("plugin: appOfTheDay " + key); }
}

// Made on first use; a plain object, as its callers only call its methods.
public class PluginScript
{
	static PluginScript instance;
	public static PluginScript Instance { get { return instance ?? (instance = new PluginScript()); } }

	public string googlshare { get { return AndroidPlugin.StandIn.Env("GAME_SHARE_LINK", "https://example.com/store/puzzle"); } }
	public string minipage { get { return AndroidPlugin.StandIn.Env("GAME_MINIPAGE_LINK", "https://example.com/puzzle"); } }
	public string getPName() { return "com.example.puzzle"; }

	static void Say(string what) { AndroidPlugin.StandIn.Say("plugin: " + what); }
	public void track(string page) { Say("track " + page); }
	public void showAsk4Rate() { Say("showAsk4Rate"); }
	public void startAsk4Rate() { Say("startAsk4Rate"); }
	public void showPromo() { Say("showPromo"); }
	public void showMoreGames() { Say("showMoreGames"); }
	public void showMagmaFacebook() { Say("showMagmaFacebook"); }
	public void showNews() { Say("showNews"); }
	public void showOtherGames() { Say("showOtherGames"); }
	public void showAchievements() { Say("showAchievements"); }
	public void showLeaderboards() { Say("showLeaderboards"); }
	public void share(string text, string subject, string title, string url) { Say("share " + text); }
	public void submitAchievement(string id) { Say("submitAchievement " + id); }
	public void submitScore(string leaderboardId, int score) { Say("submitScore " + leaderboardId + " " + score); }
	public void initCloud() { Say("initCloud"); }
}
