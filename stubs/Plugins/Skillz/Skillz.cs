// Stand-in for the Skillz tournament SDK: a match starts at once on the scene's SkillzDelegate; results are logged and kept.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Skillz
{
	/// <summary>What the game sent to Skillz, oldest first.</summary>
	public static readonly List<string> sent = new List<string>();

	public static void StartSkillzActivity ()
	{
		Debug.Log("Skillz: match starts");
		SkillzDelegate skillzDelegate = Object.FindObjectOfType(typeof(SkillzDelegate)) as SkillzDelegate;
		if (skillzDelegate != null) skillzDelegate.startGame(new Dictionary<string, string>());
	}

	public static void ReportFinalScore (Dictionary<string, string> score)
	{
		Send("final score " + string.Join(" ", score.Select(kv => kv.Key + "=" + kv.Value)));
	}

	public static void AbortGame (bool aborted)
	{
		Send("abort");
	}

	static void Send (string what)
	{
		sent.Add(what);
		Debug.Log("Skillz: " + what);
	}
}
