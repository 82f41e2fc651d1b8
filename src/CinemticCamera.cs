/*
 * Side-on camera for the target rigidbody. When enabled, it is placed one track width to the left
 * or right of the target, depending on the sign of `direction`, at a fixed height and a z offset.
 * Each physics step it then aims at the track centre line level with the target and drifts forward
 * at the game speed times `speedMultipler`, ten times faster once `playerHP` is -1.
 */
using UnityEngine;

public class CinemticCamera : MonoBehaviour
{
	public Rigidbody cameraTarget;
	public int direction = -1;
	public float height = 0;
	public float distance = 0;
	
	public float speedMultipler = 0.2f;
	
	private Vector3 position;

	void OnEnable()
	{
		position = transform.position;

		position.x = cameraTarget.position.x + (direction > 0 ? StraightEndlessGenerator.trackWidth : -StraightEndlessGenerator.trackWidth);
		// Subtracting the x component aims at the point on x = 0 level with the target, rather
		// than at the target itself.
		transform.LookAt(cameraTarget.position - cameraTarget.position.x * Vector3.right);
		
		position.y = height;
		position.z = cameraTarget.position.z + distance;

		transform.position = position;
		FixedUpdate();
	}
	
	void FixedUpdate()
	{
		// Skipped whenever the time scale is exactly 1.
		if (Time.timeScale == 1) return;
		position = transform.position;
		transform.LookAt(cameraTarget.position - cameraTarget.position.x * Vector3.right);
		position.z += GameManager.instance.speed * speedMultipler  * Time.fixedDeltaTime * (GameManager.instance.playerHP == -1 ? 10 : 1);
		transform.position = position;
	}
}
