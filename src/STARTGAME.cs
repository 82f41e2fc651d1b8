using UnityEngine;

/// <summary>
/// Starts a race: single player at once, multiplayer through Skillz.
/// </summary>
public class STARTGAME : MenuButton
{
	public enum GAME_MODES { SINGLE_PLAYER, MULTIPLAYER }

	public static GAME_MODES GameMode = GAME_MODES.SINGLE_PLAYER;
	public static bool GameAborted = false;

	public GAME_MODES mode;

	public override void OnTouch ()
	{
		GameMode = mode;
		GameAborted = false;

		if (mode == GAME_MODES.SINGLE_PLAYER)
			Application.LoadLevel("scigalka lm");
		else
			LGSkillzWrapper.Launch();
	}
}
