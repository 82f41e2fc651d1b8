/*
 * Copies the inspector materials into a static array for static callers, and stores the player's
 * and the enemy's paint indices in PlayerPrefs, each defaulting to 0.
 */
using UnityEngine;

public class BusPaintManager : SingletonBehaviour<BusPaintManager> {

public Material[] materials;

void Awake() {
    carPaints = materials;
}

public static int myCarPaint {
    get {
        return PlayerPrefs.GetInt("mcp", 0);
    }
    set {
        PlayerPrefs.SetInt("mcp",value);
    }
}

public static int enemyCarPaint {
    get {
        return PlayerPrefs.GetInt("ecp", 0);
    }
    set {
        PlayerPrefs.SetInt("ecp",value);
    }
}

public static Material[] carPaints;
}
