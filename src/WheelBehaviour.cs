using UnityEngine;

/// <summary>
/// Marks a wheel; CarBehaviour lays skid marks where its wheels are.
/// </summary>
public class WheelBehaviour : MonoBehaviour
{
}
