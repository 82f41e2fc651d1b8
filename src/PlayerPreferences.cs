/*
 * Static store of player progress mirrored in PlayerPrefs. The static constructor runs on first
 * use: on the first run it builds defaults, unlocks part 0 of every kind for every car and saves;
 * afterwards it loads saved values. Coins, hi scores, the purchase flag and addon unlocks are read
 * and written straight through on each access.
 */
using UnityEngine;

/// <summary>
/// Player preferences.
/// </summary>

public static class PlayerPreferences
{

	public static int score;
    /// <summary>
    /// One entry per car, sized by numberOfCars.
    /// </summary>
    public static bool[] unlockedCars; //przechowuje info o tym ktora bryka jest dostepna
    public static int selectedCar;
    /// <summary>
    /// These part arrays hold one int per car, 0 by default.
    /// </summary>
    public static int[] carPaints;
    public static int[] spoilers;
    public static int[] rims;
    public static int[] neons;
    public static int[] bumpers;
		
	/// <summary>
	/// The last-game values are never saved by SavePreferences and live only in memory.
	/// </summary>
	public static int lastScore;
	public static int lastSpeed;
	public static int lastCoins;
	
	/// <summary>
	/// Sizes every per-car array and the loaded unlock array.
	/// </summary>
	public static int numberOfCars = 4;

	static PlayerPreferences()
	{
		// "fr" defaults to true, so it is true only until this branch first clears it.
		if(PlayerPrefsX.GetBool("fr", true) == true)
        {
            PlayerPrefsX.SetBool("fr", false);

            unlockedCars = new bool[numberOfCars];
            // Only car 0 starts unlocked.
            for (int i = 0; i < numberOfCars; i++) unlockedCars[i] = false;
            unlockedCars[0] = true;
            score = 0;
            selectedCar = 0;
            carPaints = new int[numberOfCars]; //domyslny paint = 0
            spoilers = new int[numberOfCars];
            bumpers = new int[numberOfCars];
            neons = new int[numberOfCars];
            rims = new int[numberOfCars];
            for (int i = 0; i < numberOfCars; i++)
            {
                // Part 0 of each kind is unlocked for every car, written at once to prefs.
                UnlockAddon("cp", i, 0);
                UnlockAddon("spo", i, 0);
                UnlockAddon("bump", i, 0);
                UnlockAddon("neo", i, 0);
                UnlockAddon("rim", i, 0);
            }
            SavePreferences();
        }
        else
        {
            // Loads with false as default and numberOfCars as length; car 0 is forced unlocked
            // whatever was saved.
            unlockedCars = PlayerPrefsX.GetBoolArray("uc", false, numberOfCars);
            unlockedCars[0] = true;
            score = 0;
            selectedCar = 0;

            score = PlayerPrefs.GetInt("s");
            selectedCar = PlayerPrefs.GetInt("sc");
            // Part arrays load without a default length, so they keep whatever length was saved.
            carPaints = PlayerPrefsX.GetIntArray("cp");
            spoilers = PlayerPrefsX.GetIntArray("spo");
            bumpers = PlayerPrefsX.GetIntArray("bump");
            neons = PlayerPrefsX.GetIntArray("neo");
            rims = PlayerPrefsX.GetIntArray("rim");
        }
	}
    
    public static bool IsAddonUnlocked(string key, int carIndex, int addonIndex)
    {
        // Keys combine kind, car and part: IsAddonUnlocked("spo", 2, 1) reads "spo;2;;1".
        return PlayerPrefsX.GetBool(key + ";" + carIndex.ToString() + ";;" + addonIndex.ToString());
    }

    public static void UnlockAddon(string key, int carIndex, int addonIndex)
    {
        PlayerPrefsX.SetBool(key + ";" + carIndex.ToString() + ";;" + addonIndex.ToString(),true);
    }

    public static int coins
    {
        get { return PlayerPrefs.GetInt("coinz"); }
        set { PlayerPrefs.SetInt("coinz", value); }
    }

    public static void SetHiScores(int[] hsc)
    {
        PlayerPrefsX.SetIntArray("hsca", hsc );
    }

    public static int[] GetHiScores()
    {
        // Defaults to three zeros when no hi scores were saved.
        return PlayerPrefsX.GetIntArray("hsca", 0, 3);
    }

    public static bool purchasedAnythingEver
    {
        get { return PlayerPrefsX.GetBool("ppe"); }
        set { PlayerPrefsX.SetBool("ppe",value); }
    }

	/// <summary>
	/// Saves score, the unlocked and selected cars and the part arrays. Coins and addon unlocks are
	/// written at once by their own setters.
	/// </summary>
	public static void SavePreferences()
	{
        PlayerPrefsX.SetBoolArray("uc", unlockedCars);
        PlayerPrefs.SetInt("s", score);
        PlayerPrefs.SetInt("sc", selectedCar);
        PlayerPrefsX.SetIntArray("cp", carPaints);
        PlayerPrefsX.SetIntArray("spo", spoilers);
        PlayerPrefsX.SetIntArray("bump", bumpers);
        PlayerPrefsX.SetIntArray("neo", neons);
        PlayerPrefsX.SetIntArray("rim", rims);
	}
}
