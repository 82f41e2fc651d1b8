using UnityEngine;

public class HideForMultiplayer : MonoBehaviour {
	public bool DisableWhileMultiplayer = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so the object is hidden whenever multiplayer mode is set.
		if(DisableWhileMultiplayer)
		{
			if(STARTGAME.GameMode == STARTGAME.GAME_MODES.MULTIPLAYER)
				gameObject.SetActive(false);
		}
	}
}
