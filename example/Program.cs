using System;
using UnityEngine;

/// <summary>
/// Starts the game at "menju" (or the scene named) and reads one command a line from standard input.
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		Scenes.Register();
		EngineHost.LoadScene(args.Length > 0 ? string.Join(" ", args) : "menju");

		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Commands.Run(line);
		}
		if (EngineHost.QuitRequested) Console.WriteLine("quit");
		return 0;
	}
}
