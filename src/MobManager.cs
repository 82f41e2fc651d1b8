using UnityEngine;

/// <summary>
/// Keeps the coin truck coinTruckDistance ahead of the bus and sends the next one, tougher, when it is
/// wrecked.
/// </summary>
public class MobManager : SingletonBehaviour<MobManager>
{
	public float coinTruckDistance = 20f;
	/// <summary>1 is the first truck.</summary>
	public int truckNo = 1;

	void Start ()
	{
		PlaceTruck();
	}

	/// <summary>
	/// The truck is turned off and on again so CarAddonsEnemy picks a new rival paint and beat.
	/// </summary>
	public void SendNextTruck ()
	{
		CoinTruckBehaviour truck = SingletonBehaviour<GameManager>.instance.coinTruckBehaviour;
		truckNo++;
		truck.gameObject.SetActive(false);
		PlaceTruck();
		truck.hitPoints = 1f;
		truck.gameObject.SetActive(true);
	}

	void PlaceTruck ()
	{
		GameManager game = SingletonBehaviour<GameManager>.instance;
		game.coinTruckBehaviour.transform.position = new Vector3(StraightEndlessGenerator.TrackX(game.coinTruckBehaviour.currentTrack), 0f, game.playerTransform.position.z + coinTruckDistance);
	}
}
