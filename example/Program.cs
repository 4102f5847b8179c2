// Host side: the start program. Opens the screen named on the command line (or build index 0), runs a
// few frames, then runs the typed commands read from standard input until quit, the end of input, or
// Application.Quit().
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Screens.Register();
		try
		{
			Screens.Open(args.Length > 0 ? args[0] : "0");
		}
		catch (Exception e)
		{
			Console.Out.WriteLine("error: " + e.Message);
		}
		if (string.IsNullOrEmpty(Host.LoadedScene)) return 1;
		Commands.Wait(5 * Commands.Step);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Commands.Execute(line)) { }
		return 0;
	}
}
