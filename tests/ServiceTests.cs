using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using GlobalEnums;
using SkiaSharp;
using Xunit;

public class ServiceTests : GameTest
{
	string Slot { get { return Path.Combine(Root, "server", "cloud", "slot0"); } }
	string Graph { get { return Path.Combine(Root, "server", "graph.json"); } }

	// Another phone on the same server folder.
	void Phone(string name)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Root, name));
		Restart();
	}

	static void WinLevel1()
	{
		Screens.Open("Game");
		Commands.Wait(3);
		Commands.Drag(10, 0, 3);
		Commands.Wait(5);
	}

	static int Stars1()
	{
		return GlobalVar.Instance.getLevels(enumDifficulty.Normal)[0].starCount;
	}

	// Puts a copy on the server as a new version, its first line (the counter) replaced.
	void SeedSlot(byte[] copy, int counter, int version)
	{
		string text = Encoding.Unicode.GetString(copy);
		File.WriteAllBytes(Slot + ".bin", Encoding.Unicode.GetBytes(counter + text.Substring(text.IndexOf('\n'))));
		File.WriteAllText(Slot + ".version", version.ToString());
	}

	void SeedGraph(string json)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Graph));
		File.WriteAllText(Graph, json);
	}

	[Fact] // 13: phone c bumps its counter offline first; a's won level goes up, b takes it, c keeps its own and wins the conflict;
	// then a higher copy reaches the server while b runs: b loses its conflict, takes that copy and passes it on
	public void CloudCopyWithTheHigherCounterWins()
	{
		Phone("c");
		Open("Game");
		for (int i = 0; i < 10; i++) Commands.Background();
		Phone("a");
		Open("Home", 2);
		WinLevel1();
		Commands.Background();
		byte[] copyA = File.ReadAllBytes(Slot + ".bin");
		Phone("b");
		Open("Home", 2);
		Assert.Equal(3, Stars1());
		Phone("c");
		Open("Home", 2);
		Assert.Equal(-1, Stars1());
		File.WriteAllBytes(Slot + ".bin", copyA);
		File.WriteAllText(Slot + ".version", "99");
		Commands.Background();
		Assert.Contains("plugin: cloud conflict slot 0", Output());
		Phone("b");
		Open("Home", 2);
		Assert.Equal(-1, Stars1());
		SeedSlot(copyA, 1000, 200);
		Commands.Background();
		Assert.Equal(3, Stars1());
		Commands.Background();
		Phone("d");
		Open("Home", 2);
		Assert.Equal(3, Stars1());
	}

	[Fact] // CloudManager: on load a tie keeps the local copy; in a conflict a tie keeps the server copy (the upload made before the win)
	public void CloudCounterTies()
	{
		Open("Home", 2);
		WinLevel1();
		byte[] beforeWin = File.ReadAllBytes(Slot + ".bin");
		int local = LevelsManager.Instance.getCounterCloudVersion();
		SeedSlot(beforeWin, local, 50);
		Restart();
		Open("Home", 2);
		Assert.Equal(3, Stars1());
		SeedSlot(beforeWin, local + 1, 60);
		byte[] server = File.ReadAllBytes(Slot + ".bin");
		Commands.Background();
		Assert.Contains("plugin: cloud conflict slot 0", Output());
		Assert.Equal(server, File.ReadAllBytes(Slot + ".bin"));
	}

	[Fact] // 14: a won level 1 is below every level and star threshold; a share reaches the share one
	public void AchievementSubmittedOnlyAtItsThreshold()
	{
		WinLevel1();
		Assert.DoesNotContain("submitAchievement", Output());
		Open("Home");
		Commands.Click("ShareButton");
		Assert.Matches(@"plugin: submitAchievement \S+\.Share", Output());
	}

	[Fact] // a Hard level's stars count toward the Hard star achievements
	public void HardStarsCountTowardTheHardAchievements()
	{
		Open("Home");
		SecurePrefsX.SetStringArray("levelsHard", "2;998;True");
		Output();
		GlobalVar.Instance.setLevelStar(1, 2, true, enumDifficulty.Hard);
		string text = Output();
		Assert.Matches(@"plugin: submitAchievement \S+\.HardStars1000", text);
		Assert.DoesNotContain("NormalStars", text);
	}

	[Fact] // 15: share while logged out logs in first; a refused permission gives NoPermission, a granted one posts;
	// the Scores panel lists the app's scores, a row each, with the downloaded picture, or the default one where the download fails
	public void SocialLoginShareScorePermissionAskAndFriends()
	{
		string picture = Path.Combine(Root, "ann.png");
		SeedGraph("{\"/me/friends\":{\"data\":[{\"id\":\"7\",\"name\":\"Ann\"},{\"id\":\"9\",\"name\":\"Bob\"}]},"
			+ "\"/1000000000001/scores\":{\"data\":[{\"user\":{\"id\":\"7\",\"name\":\"Ann\"},\"score\":12},{\"user\":{\"id\":\"9\",\"name\":\"Bob\"},\"score\":30}]},"
			+ "\"/7/picture\":{\"data\":{\"url\":\"" + new Uri(picture) + "\"}},"
			+ "\"/9/picture\":{\"data\":{\"url\":\"" + new Uri(Path.Combine(Root, "missing.png")) + "\"}}}");
		using (var bitmap = new SKBitmap(2, 2)) File.WriteAllBytes(picture, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
		WinLevel1();
		Commands.Click("Scores");
		Commands.Click("Scores");
		Assert.Equal("12", Find("Ann/lblScore").GetComponent<UILabel>().text);
		Assert.Equal("30", Find("Bob/lblScore").GetComponent<UILabel>().text);
		Assert.Equal("ann", Find("Ann/pictTexture").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("defaultPicture", Find("Bob/pictTexture").GetComponent<UITexture>().mainTexture.name);
		Assert.False(GetPicture.pictures.ContainsKey("9"));
		Assert.Equal(2, UnityEngine.Host.Objects.Count(o => o.activeInHierarchy && o.GetComponent<Friend>()));
		Commands.Click("ShareScore");
		Assert.True(Permission.containsPermission(enumPermission.user_friends));
		Assert.False(Permission.containsPermission(enumPermission.publish_actions));
		Assert.Contains("completed level 1 on Normal", (string)JsonNode.Parse(File.ReadAllText(Graph))["/me/feed"]["data"][0]["description"]);

		string answer = null;
		Environment.SetEnvironmentVariable("GAME_SOCIAL_CANCEL", "true");
		FacebookPlugin.Instance.submitScore(42, r => answer = r, e => answer = e);
		Assert.Equal("NoPermission", answer);
		Environment.SetEnvironmentVariable("GAME_SOCIAL_CANCEL", null);
		FacebookPlugin.Instance.submitScore(42, r => answer = r, e => answer = e);
		Assert.Equal("{\"success\":true}", answer);
		Assert.Contains("social: POST /me/scores", Output());

		string[] friends = null;
		new GetFriends((ids, names) => friends = new[] { ids[0], names[0], ids[1], names[1] }, e => answer = e).Execute();
		Assert.Equal(new[] { "7", "Ann", "9", "Bob" }, friends);
	}

	[Fact] // social actions read their answers' shapes; an error answer reaches the fail callback
	public void SocialActionsReadTheirAnswers()
	{
		SeedGraph("{\"/me/apprequests\":{\"data\":[{\"id\":\"r1\",\"from\":{\"id\":\"7\",\"name\":\"Ann\"},\"to\":{\"id\":\"5\",\"name\":\"Me\"},\"data\":\"d\",\"message\":\"m\"}]},"
			+ "\"/me\":{\"id\":\"5\",\"name\":\"Me\",\"hometown\":{\"id\":\"h\",\"name\":\"Town\"},\"location\":{\"id\":\"l\",\"name\":\"City\"},"
			+ "\"likes\":{\"data\":[{\"id\":\"p1\",\"name\":\"Page\",\"category\":\"Games\",\"created_time\":\"2020\"}]}},"
			+ "\"/1000000000001/scores\":{\"data\":[{\"user\":{\"id\":\"7\",\"name\":\"Ann\"},\"score\":12}]}}");
		Open("Home");
		FacebookPlugin.Instance.Login(null, null);
		string got = null;
		new GetLikes((ids, names, categories, times) => got = ids[0] + names[0] + categories[0] + times[0], e => got = e).Execute();
		Assert.Equal("p1PageGames2020", got);
		new GetAllAppRequests((ids, fromIds, toIds, datas, messages) => got = ids[0] + fromIds[0] + toIds[0] + datas[0] + messages[0], e => got = e).Execute();
		Assert.Equal("r175dm", got);
		new GetDetails((id, name, link, hometownId, hometownName, locationId, locationName, gender, timezone, username) =>
			got = id + name + hometownName + locationName, e => got = e).Execute();
		Assert.Equal("5MeTownCity", got);
		new GetAllAppScore((ids, names, scores) => got = ids[0] + names[0] + scores[0], e => got = e).Execute();
		Assert.Equal("7Ann12", got);
		new GetFriends((ids, names) => got = "friends", e => got = e).Execute();
		Assert.Equal("no document at /me/friends", got);
	}

	[Fact] // 16: two runs of the real program on one data folder
	public void ProgressAndSettingsSurviveANewStart()
	{
		Run("click Settings", "click SoundSwitch", "click CloseSettings", "click Play", "wait 1", "click PanelLevelsPack001/btnLevel1",
			"wait 3", "drag 10 0 3", "wait 5");
		string text = Run("click Settings", "wait 0.1", "look", "click CloseSettings", "click Play", "wait 1", "look");
		Assert.Contains("SoundSwitch [button] texture SoundSwitchOFF", text);
		Assert.Contains("PanelLevelsPack001/btnLevel1 [button] labelLevelNum: label \"1\" backGround: sprite btnSquare imgStars: sprite btnstar3\n", text);
		Assert.Contains("PanelLevelsPack001/btnLevel2 [button] labelLevelNum: label \"2\" backGround: sprite btnSquareFull\n", text);
	}

	// The real program as a separate process, fed typed commands.
	string Run(params string[] commands)
	{
		var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
			{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		start.Environment["GAME_DATA_DIR"] = Path.Combine(Root, "data");
		start.Environment["GAME_SERVER_DIR"] = Path.Combine(Root, "server");
		using (Process p = Process.Start(start))
		{
			p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			p.StandardInput.Close();
			string text = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return text;
		}
	}
}
