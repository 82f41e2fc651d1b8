using UnityEngine;

/// <summary>
/// The gold truck: drives ahead at the game speed on lane 2 or 3, the bus's way, moving across to the
/// other of them every laneChangeInterval seconds; sways when hit and is wrecked once its hit points
/// are gone.
/// </summary>
public class CoinTruckBehaviour : MonoBehaviour
{
	/// <summary>The lane it is on or heading for.</summary>
	public int currentTrack = 2;
	public float laneChangeInterval = 5f;
	/// <summary>1 is full.</summary>
	public float hitPoints = 1f;
	public int gold = 50;

	float sway;
	float laneTime, strafeVelocity;

	void FixedUpdate ()
	{
		laneTime += Time.fixedDeltaTime;
		if (laneTime >= laneChangeInterval)
		{
			laneTime = 0f;
			currentTrack = 5 - currentTrack;
		}

		// Eases across as the bus does at its base strafe speed.
		Vector3 position = transform.position;
		position.x = Mathf.SmoothDamp(position.x, StraightEndlessGenerator.TrackX(currentTrack), ref strafeVelocity, 1f / 3.5f);
		position.z += SingletonBehaviour<GameManager>.instance.speed * Time.fixedDeltaTime;
		transform.position = position;

		sway = Mathf.Lerp(sway, 0f, Time.fixedDeltaTime * 4f);
		transform.rotation = Quaternion.Euler(0f, sway, 0f);
	}

	/// <summary>Sways toward side; with no hit points left the truck is wrecked and pays its gold.</summary>
	public void Hit (int side)
	{
		sway = side;

		if (hitPoints <= 0f)
		{
			SingletonBehaviour<CarSounds>.instance.PlayCoinTruckCrash();
			SingletonBehaviour<GameManager>.instance.coins += gold;
			SingletonBehaviour<MobManager>.instance.SendNextTruck();
		}
	}
}
