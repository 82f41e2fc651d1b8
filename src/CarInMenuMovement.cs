/*
 * Idle sway of a menu car, driven by sine waves; the component stays enabled only when the scene
 * has no GameManager.
 */
using UnityEngine;

public class CarInMenuMovement : MonoBehaviour {
	Vector3 startPosition;
	float dwa;
	
	WheelBehaviour[] Wheels;
	
	// Use this for initialization
	void Start () {
		// The integer Range(0,2) gives 0 or 1, used as a phase offset in several sine terms.
		dwa = Random.Range(0,2);
		startPosition = transform.localPosition;
		if(FindObjectOfType(typeof(GameManager)) == null)
		{
			enabled = true;
		}
		else
			enabled = false;
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		// Offsets are added to the starting local position, so the car moves around the spot where
		// it was placed.
		transform.localPosition = startPosition
			+ 0.2f * Vector3.forward * Mathf.Sin (Time.time * 0.2f + dwa)
			+ Vector3.up * (0.0035f * Mathf.Sin (Time.time * 2.03f) - 0.0155f)
			+ Vector3.right * (0.0435f * Mathf.Sin(Time.time *1.2f) * Mathf.Sin(Time.time * 0.33f + dwa));
		transform.localRotation = Quaternion.Euler( new Vector3( Mathf.Sin(Time.time * 1.33f + dwa) * 0.7f,Mathf.Sin(Time.time*1.13f + dwa) * 0.4f , Mathf.Sin(Time.time*1.05f + dwa) * 0.5f));
	}
}
