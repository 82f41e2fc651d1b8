using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: its scenes, its commands, one engine for all tests, saved data
/// in a fresh folder. Returns what the commands printed.
/// </summary>
public static class Play
{
	/// <summary>Before any test touches saved data, it is pointed at a fresh folder.</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Start ()
	{
		Environment.SetEnvironmentVariable("BUSRACE_DATA", Path.Combine(Path.GetTempPath(), "busrace-tests-" + Guid.NewGuid().ToString("N")));
		Scenes.Register();
	}

	public static string Run (params string[] commands)
	{
		return Capture(() => { foreach (string command in commands) Commands.Run(command); });
	}

	/// <summary>What the action printed.</summary>
	public static string Capture (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>Loads the race with the intro over, the bus in lane 2 and full HP.</summary>
	public static GameManager Race ()
	{
		Run("load scigalka lm", "frames 5");
		return SingletonBehaviour<GameManager>.instance;
	}

	/// <summary>Loads the menu at its main screen (as at the first start), or at the summary.</summary>
	public static MainMenuManager Menu (bool summary = false)
	{
		EventDispatcherMainMenu.summary = summary ? 1 : 0;
		Run("load menju", "seconds 1");
		return MainMenuManager.instance;
	}

	public static GameObject Find (string name)
	{
		return EngineHost.Objects.First(g => g.name == name);
	}

	public static T Find<T> (string name)
	{
		return Find(name).GetComponent<T>();
	}
}
