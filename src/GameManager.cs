using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the race's state. Counts the run, refreshes the HP label when HP changes and ends the race
/// about 2 s after HP reaches 0, saving the score, the hi scores and the gold.
/// </summary>
public class GameManager : SingletonBehaviour<GameManager>
{
	public float speed = 10f;
	/// <summary>Full is PI; -1 means damage is ignored.</summary>
	public float playerHP = Mathf.PI;
	public CarBehaviour playerCarBehaviour;
	public Transform playerTransform;
	public CoinTruckBehaviour coinTruckBehaviour;
	/// <summary>Gold collected this race.</summary>
	public int coins;
	/// <summary>Whole units driven until HP reaches 0.</summary>
	public int score;

	float startZ;
	float shownHP;
	bool ending;

	void Awake ()
	{
		PlayerPrefs.SetInt("gamerunno", PlayerPrefs.GetInt("gamerunno", 0) + 1);
	}

	void Start ()
	{
		startZ = playerTransform.position.z;
		shownHP = playerHP;
	}

	void Update ()
	{
		if (playerHP != 0)
		{
			score = (int)(playerTransform.position.z - startZ);
		}

		if (playerHP != shownHP)
		{
			shownHP = playerHP;
			SingletonBehaviour<GUIStatsController>.instance.UpdateHp();
		}

		if (playerHP == 0 && !ending)
		{
			ending = true;
			StartCoroutine(EndRace());
		}
	}

	IEnumerator EndRace ()
	{
		yield return new WaitForSeconds(2f);

		PlayerPreferences.lastScore = score;
		PlayerPreferences.SetHiScores(PlayerPreferences.GetHiScores().Concat(new[] { score }).OrderByDescending(s => s).Take(3).ToArray());
		PlayerPreferences.coins += coins * SingletonBehaviour<MobManager>.instance.truckNo;
		Application.LoadLevel("menju");
	}
}
