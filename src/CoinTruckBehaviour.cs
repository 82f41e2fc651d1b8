using UnityEngine;

/// <summary>
/// The gold truck: drives ahead on its lane at the game speed, sways when hit and is wrecked once its
/// hit points are gone.
/// </summary>
public class CoinTruckBehaviour : MonoBehaviour
{
	public int currentTrack = 1;
	/// <summary>1 is full.</summary>
	public float hitPoints = 1f;
	public int gold = 50;

	float sway;

	void FixedUpdate ()
	{
		Vector3 position = transform.position;
		position.x = StraightEndlessGenerator.TrackX(currentTrack);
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
