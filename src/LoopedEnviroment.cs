using UnityEngine;

public class LoopedEnviroment : MonoBehaviour
{
	public static float loop = 1f;
}
