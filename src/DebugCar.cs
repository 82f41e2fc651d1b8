/*
 * In play mode only, draws editor gizmos: a red sphere at the car, a blue one at endPos and a
 * yellow two-segment path between them.
 */
using UnityEngine;

public class DebugCar : MonoBehaviour {
	public Vector3 startPos;
	public Vector3 endPos;
	public Vector3 realEndPos;

	void OnDrawGizmos() {
		if(Application.isPlaying) {
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.position, 0.5f);

			Gizmos.color = Color.blue;
			Gizmos.DrawWireSphere(endPos, 0.5f);

			Gizmos.color = Color.yellow;
			// The path bends at the midpoint raised 3 units: a car at (0,0,0) and endPos (10,0,0)
			// give a corner at (5,3,0).
			Gizmos.DrawLine(transform.position, (endPos+transform.position)/2f + Vector3.up*3f);
			Gizmos.DrawLine((endPos+transform.position)/2f + Vector3.up*3f, endPos);
		}
	}
}
