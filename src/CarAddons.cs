/*
 * Previews and stores one car's addons. Spoilers, bumpers, neons and rims are each an array of
 * objects, and exactly one object per array is active. The Set methods reduce the requested index
 * with `GnatMisc.mod` and activate that part. They save the choice to PlayerPreferences only when
 * that part is unlocked, so a locked part can be previewed without being kept; ResetAddons
 * restores the saved choices afterwards. The Iter methods step the current index by one. The
 * Unlock methods buy the current part and persist it. Paint comes from `BusPaintManager` instead
 * and is kept free of the enemy bus's paint.
 */
using UnityEngine;

public class CarAddons : MonoBehaviour
{
	[System.Serializable]
	public class CarPaint
	{
		public Material material;	
		public int price;	
	}

	public GameObject carBody;
	public GameObject[] spoilers;
	public GameObject[] bumpers;
	public GameObject[] neons;
	public GameObject[] rims;
	
	public int currentRims = 0;
	public int currentSpoiler = 0;
	public int currentBumper = 0;
	public int currentCarpaint = 0;
	public int currentNeon = 0;
	
	public int carNo;
	
	void Start ()
	{
		ResetAddons();
	}
	
	public int SetRimsIter (bool next)
	{
		// Returns the stored index after SetRims has reduced it, not the raw ±1 value.
		if (next) SetRims(currentRims + 1);
		else SetRims(currentRims - 1);
		return currentRims;
	}
	
	public int SetSpoilerIter (bool next)
	{
		if (next) SetSpoiler(currentSpoiler + 1);
		else SetSpoiler(currentSpoiler - 1);
		return currentSpoiler;
	}
	
	/// <summary>
	/// An empty array returns 0 without touching anything.
	/// </summary>
	public int SetRims (int n)
	{
		if (rims.Length == 0) return 0;
		n = GnatMisc.mod (n, rims.Length);
		int i = 0;
		foreach (GameObject go in rims) 
		{
			if (i != n) go.SetActive(false);
			else go.SetActive(true);

			i++;
		}
		// Only an unlocked choice is persisted; a locked one stays on screen until ResetAddons
		// runs.
		if (PlayerPreferences.IsAddonUnlocked ("rim", carNo, n))
		{
			PlayerPreferences.rims[carNo] = n;
			PlayerPreferences.SavePreferences();
		}
		currentRims = n;
		return n;
	}
	
	public int SetSpoiler (int n)
	{
		if (spoilers.Length == 0) return 0;
		n = GnatMisc.mod (n, spoilers.Length);
		int i = 0;
		foreach (GameObject go in spoilers) 
		{
			if (i != n) go.SetActive(false);
			else go.SetActive(true);
			i++;
		}
		if (PlayerPreferences.IsAddonUnlocked ("spo", carNo, n))
		{
			PlayerPreferences.spoilers[carNo] = n;
			PlayerPreferences.SavePreferences();
		}
		currentSpoiler = n;
		return n;
	}
	
	public int SetBumperIter (bool next)
	{
		if (next) SetBumper(currentBumper + 1);
		else SetBumper(currentBumper - 1);
		return currentBumper;
	}
	
	public int SetBumper (int n)
	{
		if (bumpers.Length == 0) return 0;
		n = GnatMisc.mod (n, bumpers.Length);
		int i = 0;
		foreach (GameObject go in bumpers) 
		{
			if (i != n) go.SetActive(false);
			else go.SetActive(true);	
			i++;
		}
		if (PlayerPreferences.IsAddonUnlocked ("bump", carNo, n))
		{
			PlayerPreferences.bumpers[carNo] = n;
			PlayerPreferences.SavePreferences();
		}
		currentBumper = n;
		return n;
	}
	
	/// <summary>
	/// After moving the paint one step, if the new paint equals the enemy's, the enemy paint moves
	/// one further in the same direction. For example, with 4 paints, current 1, enemy 2 and next:
	/// current becomes 2, which matches, so the enemy becomes mod(3, 4) = 3.
	/// </summary>
	public int SetCarPaintIter(bool next)
	{
		int enemyShouldBe; //if we choose current enemy's carpaint - it should be changed to next
		
		
		if(next)
		{
			SetCarPaint(currentCarpaint + 1);
			if(currentCarpaint == BusPaintManager.enemyCarPaint)
			{
				enemyShouldBe = GnatMisc.mod((currentCarpaint + 1), BusPaintManager.carPaints.Length);
				BusPaintManager.enemyCarPaint = enemyShouldBe;
				Debug.Log ("Change enemy bus");
			}
		}
		else 
		{
			SetCarPaint(currentCarpaint - 1);
			if(currentCarpaint == BusPaintManager.enemyCarPaint)
			{
				enemyShouldBe = GnatMisc.mod((currentCarpaint - 1), BusPaintManager.carPaints.Length);
				BusPaintManager.enemyCarPaint = enemyShouldBe;
				Debug.Log ("Change enemy bus");
			}
		}
		
		return currentCarpaint;
	}
	
	/// <summary>
	/// Paint has no unlock check. The choice is written only to `BusPaintManager.myCarPaint`, not
	/// to PlayerPreferences.
	/// </summary>
	public int SetCarPaint (int n)
	{
		n = GnatMisc.mod (n, BusPaintManager.carPaints.Length);
		carBody.renderer.material = BusPaintManager.carPaints[n];
		Debug.Log ("MyCarPaint " + n);
		BusPaintManager.myCarPaint = n;
		currentCarpaint = n;
		return n;
	}
	
	public int SetNeonIter (bool next)
	{
		if (next) SetNeon(currentNeon + 1);
		else SetNeon(currentNeon - 1);
		return currentNeon;
	}
	
	public int SetNeon (int n)
	{
		if (neons.Length == 0) return 0;
		n = GnatMisc.mod (n, neons.Length);
		int i = 0;
		foreach (GameObject go in neons) 
		{
			if (i != n) go.SetActive(false);
			else go.SetActive(true);
			i++;
		}
		
		if (PlayerPreferences.IsAddonUnlocked ("neo", carNo, n))
		{
			PlayerPreferences.neons[carNo] = n;
			PlayerPreferences.SavePreferences();
		}
		
		currentNeon = n;
		return n;
	}
	
	/// <summary>
	/// The index is used without reduction, so n must already be within the array. The price is 0
	/// once the part is unlocked, and otherwise it comes from the part's PartPrice component. The
	/// other Get*Price methods follow the same rule.
	/// </summary>
	public int GetNeonPrice (int n)
	{
		if (PlayerPreferences.IsAddonUnlocked ("neo", carNo, n))
		{
			return 0;
		}
		return neons[n].GetComponent<PartPrice>().price;
	}
	
	public int GetBumperPrice (int n)
	{
		if (PlayerPreferences.IsAddonUnlocked ("bump", carNo, n))
		{
			return 0;
		}
		return bumpers[n].GetComponent<PartPrice>().price;
	}
	
	public int GetSpoilerPrice (int n)
	{
		if (PlayerPreferences.IsAddonUnlocked ("spo", carNo, n))
		{
			return 0;
		}
		return spoilers[n].GetComponent<PartPrice>().price;
	}
	
	public int GetCarPaintPrice (int n)
	{
		return 0;
	}

	public int GetRimsPrice (int n)
	{
		if (PlayerPreferences.IsAddonUnlocked ("rim", carNo, n))
		{
			return 0;
		}
		return rims[n].GetComponent<PartPrice>().price;
	}
	
	/// <summary>
	/// Unlocks every spoiler, neon, bumper and rim for this car; paints are not included.
	/// </summary>
	public void UnlockAll()
	{
		for (int i = 0; i < spoilers.Length; i++)
		{
			PlayerPreferences.UnlockAddon("spo", carNo, i);
		}
		for (int i = 0; i < neons.Length; i++)
		{
			PlayerPreferences.UnlockAddon("neo", carNo, i);
		}
		for (int i = 0; i < bumpers.Length; i++)
		{
			PlayerPreferences.UnlockAddon("bump", carNo, i);
		}
		for (int i = 0; i < rims.Length; i++)
		{
			PlayerPreferences.UnlockAddon("rim", carNo, i);
		}
	}
	
	/// <summary>
	/// Returns the key made of the prefix, car number and index; for example, car 1 with spoiler 2
	/// gives "spo12".
	/// </summary>
	public string UnlockSpoiler()
	{
		PlayerPreferences.UnlockAddon("spo", carNo, currentSpoiler);
		PlayerPreferences.spoilers[carNo] = currentSpoiler;
		PlayerPreferences.SavePreferences();
		ResetAddons();
		return "spo"+carNo+currentSpoiler;
		
	}
	
	public string UnlockNeon()
	{
		PlayerPreferences.UnlockAddon("neo", carNo, currentNeon);
		PlayerPreferences.neons[carNo] = currentNeon;
		PlayerPreferences.SavePreferences();
		ResetAddons();
		return "neo"+carNo+currentNeon;
	}
	
	public string UnlockBumper()
	{
		PlayerPreferences.UnlockAddon("bump", carNo, currentBumper);
		PlayerPreferences.bumpers[carNo] = currentBumper;
		PlayerPreferences.SavePreferences();
		ResetAddons();
		return "bump"+carNo+currentBumper;
	}
	
	/// <summary>
	/// Unlike the other parts, the paint is saved here and reloaded from
	/// `BusPaintManager.myCarPaint` by ResetAddons.
	/// </summary>
	public string UnlockCarPaint()
	{
		PlayerPreferences.UnlockAddon("cp", carNo, currentCarpaint);
		PlayerPreferences.carPaints[carNo] = currentCarpaint;
		PlayerPreferences.SavePreferences();
		ResetAddons();
		return "cp"+carNo+currentCarpaint;
	}
	
	public string UnlockRims()
	{
		PlayerPreferences.UnlockAddon("rim", carNo, currentRims);
		PlayerPreferences.rims[carNo] = currentRims;
		PlayerPreferences.SavePreferences();
		ResetAddons();
		return "rim"+carNo+currentRims;
	}
	
	/// <summary>
	/// Reapplies every saved choice. This discards any locked part still being previewed.
	/// </summary>
	public void ResetAddons()
	{
		SetSpoiler(PlayerPreferences.spoilers[carNo]);
		SetBumper(PlayerPreferences.bumpers[carNo]);
		SetNeon(PlayerPreferences.neons[carNo]);
		SetCarPaint(BusPaintManager.myCarPaint);
		SetRims(PlayerPreferences.rims[carNo]);
	}
	
	/// <summary>
	/// Skips the type being browsed, so that type's preview stays while the others return to saved
	/// values.
	/// </summary>
	public void ResetAddonsForNewSelector(ItemType type)
	{
		if (type != ItemType.SPOILER)
			SetSpoiler(PlayerPreferences.spoilers[carNo]);
		if (type != ItemType.BUMPER)
			SetBumper(PlayerPreferences.bumpers[carNo]);
		if (type != ItemType.NEON)
			SetNeon(PlayerPreferences.neons[carNo]);
		if (type != ItemType.CARPAINT)
			SetCarPaint(BusPaintManager.myCarPaint);
		if (type != ItemType.RIMS)
			SetRims(PlayerPreferences.rims[carNo]);
	}
}
