/*
 * Plays randomly chosen crash and coin-truck sounds; Start parents this object to the player
 * transform at zero offset, so GameManager must exist by then. Hit sounds get a random pitch from
 * 0.9 to 1.1, while both final crash methods first stop a whole set of sources before playing one.
 */
using UnityEngine;

public class CarSounds : SingletonBehaviour<CarSounds>
{
	public AudioSource[] crashes;
	public AudioSource[] finalCrashes;
	public AudioSource[] cointruckHitSounds;
	public AudioSource[] cointruckCrashes;

	private void Start ()
	{
		transform.parent = SingletonBehaviour<GameManager>.instance.playerTransform;
		transform.localPosition = Vector3.zero;
	}

	public void PlayCrash ()
	{
		AudioSource crashSound = crashes[GnatMisc.random.Next(crashes.Length)];
		crashSound.pitch = Random.Range(0.9f, 1.1f);
		crashSound.Play();

	}
	public void PlayFinalCrash ()
	{
		foreach (AudioSource crash in crashes)
		{
			crash.Stop();
		}
		finalCrashes[GnatMisc.random.Next(finalCrashes.Length)].Play();
    }

	public void PlayCoinTruckHitSound ()
	{
		AudioSource crashSound = cointruckHitSounds[GnatMisc.random.Next(cointruckHitSounds.Length)];
		crashSound.pitch = Random.Range(0.9f, 1.1f);
		crashSound.Play();
    }
	public void PlayCoinTruckCrash ()
	{
		foreach (AudioSource crash in cointruckCrashes)
		{
			crash.Stop();
		}
		cointruckCrashes[GnatMisc.random.Next(cointruckCrashes.Length)].Play();
    }
}
