/*
 * Static Skillz calls: open its activity, abort a game, or report a final score under the key
 * "score".
 */
using UnityEngine;
using System.Collections.Generic;

public class LGSkillzWrapper  {
	public static void Launch()
	{
		Skillz.StartSkillzActivity ();
	}

	public static void Abort()
	{
		Skillz.AbortGame(true);
	}

	public static void EndGame(int score)
	{
		Dictionary<string, string> finalScore = new Dictionary<string, string>();
		finalScore["score"] = score.ToString();
		Skillz.ReportFinalScore(finalScore);
	}
}
