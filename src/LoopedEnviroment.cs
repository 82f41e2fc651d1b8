using UnityEngine;

/// <summary>
/// The looping scenery's shared loop value: leaving a race for the menu sets it to 1, and a Skillz
/// message sets it to 0.
/// </summary>
public class LoopedEnviroment : MonoBehaviour
{
	public static float loop = 1f;
}
