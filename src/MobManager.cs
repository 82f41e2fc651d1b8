using UnityEngine;

/// <summary>
/// Places each coin truck coinTruckDistance ahead of the bus, the first in lane 2 and the next ones
/// in lanes 3 and 2 by turns, and sends the next one, tougher, when it is wrecked.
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
		game.coinTruckBehaviour.currentTrack = 2 + (truckNo - 1) % 2;
		game.coinTruckBehaviour.transform.position = new Vector3(StraightEndlessGenerator.TrackX(game.coinTruckBehaviour.currentTrack), 0f, game.playerTransform.position.z + coinTruckDistance);
	}
}
