// Test helper: each test starts the game as a fresh program would (fresh data and server folders,
// no state left from an earlier test), then drives it through the start program's own calls.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string Root = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Root, "data"));
		Environment.SetEnvironmentVariable("GAME_SERVER_DIR", Path.Combine(Root, "server"));
		foreach (string name in new[] { "GAME_RESOURCES_DIR", "GAME_SOCIAL_CANCEL", "GAME_AMAZON" })
			Environment.SetEnvironmentVariable(name, null);
		Console.SetOut(output);
		Restart();
	}

	// A new start of the program: the engine is emptied and the game's static state goes back to
	// what a new process has; only the data and server folders remain.
	protected void Restart()
	{
		Host.Reset();
		foreach (Type type in new[] { typeof(GlobalVar), typeof(SceneKit) }.Select(t => t.Assembly).Distinct()
			.SelectMany(a => a.GetTypes()).Where(t => t.Namespace != "UnityEngine" && !t.IsGenericTypeDefinition && !t.Name.Contains("<")))
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<")) f.SetValue(null, null);
			if (type.TypeInitializer == null) continue;
			// ConstructorInfo.Invoke does not run a type initializer a second time: call it from IL.
			var init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = init.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			init.Invoke(null, null);
		}
		Screens.Register();
	}

	protected void Open(string screen, float seconds = 1f)
	{
		Screens.Open(screen);
		Commands.Wait(seconds);
	}

	// A copy of the game's data files under Root, which the game then reads instead of its own.
	protected string CopyResources()
	{
		string from = Path.Combine(AppContext.BaseDirectory, "Resources"), to = Path.Combine(Root, "Resources");
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy, true);
		}
		Environment.SetEnvironmentVariable("GAME_RESOURCES_DIR", to);
		return to;
	}

	// The data files with a list of count levels, made of the shipped one-picture levels.
	protected void LongLevels(int count)
	{
		string res = CopyResources();
		string[] names = File.ReadAllLines(Path.Combine(res, "levels.txt")).Where(l => l.Contains(';') && !l.Contains(','))
			.Select(l => l.Split(';')[1]).ToArray();
		File.WriteAllLines(Path.Combine(res, "levels.txt"), Enumerable.Range(1, count).Select(i => i + ";" + names[(i - 1) % names.Length]));
	}

	// Opens a puzzle screen at a level, as the level selectors set it, past the level-number banner.
	protected void Play(int idx, GlobalEnums.enumDifficulty difficulty = GlobalEnums.enumDifficulty.Normal, float seconds = 4f, string screen = "Game")
	{
		GlobalVar.Instance.currentLoadedLevelIdx = idx;
		GlobalVar.Instance.currentDifficulty = difficulty;
		Open(screen, seconds);
	}

	// What the game wrote since the last call.
	protected string Output()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	protected static GameObject Find(string name)
	{
		return Host.Objects.FirstOrDefault(o => o.activeInHierarchy && (o.name == name || Host.PathOf(o).EndsWith("/" + name)));
	}

	public void Dispose()
	{
		Host.Reset();
		Console.SetOut(console);
		try { Directory.Delete(Root, true); } catch (IOException) { }
	}
}
