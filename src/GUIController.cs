using UnityEngine;

public class GUIController : SingletonBehaviour<GUIController> {
	public GameObject panelInGame;
	public GameObject panelPause;
	
	public UISprite turboBar;
	public UISprite hpBar;
	public UISprite coinTruckHpBar;
	
	[HideInInspector]
	public void Pause() {
		// A timeScale of 0 stops time-scaled updates while paused; Resume sets it back to 1.
		Time.timeScale = 0;
		panelInGame.SetActive(false);
		panelPause.SetActive(true);
	}
	
	public void Restart() {
		Application.LoadLevel("scigalka lm");
	}
	
	public void Resume() {
		Time.timeScale = 1;
		panelPause.SetActive(false);
		panelInGame.SetActive(true);
	}
	
	/// <summary>
	/// Zeroes the last score and flags the game as aborted before loading the menu, so a
	/// multiplayer match is reported as aborted. Time runs again, as the menu needs it.
	/// </summary>
	public void MainMenu() {
		PlayerPreferences.lastScore = 0;
		STARTGAME.GameAborted = true;
		LoopedEnviroment.loop = 1f;
		Time.timeScale = 1;
		Application.LoadLevel("menju");
	}
		
	private void LateUpdate() {
		turboBar.fillAmount = SingletonBehaviour<GameManager>.instance.playerCarBehaviour.nitro;
		// HP is divided by PI, so a playerHP of PI fills the bar and PI/2 fills half. The lerp
		// rate is ten times higher while timeScale is below 1.
		hpBar.fillAmount = Mathf.Lerp(hpBar.fillAmount, SingletonBehaviour<GameManager>.instance.playerHP/(Mathf.PI), Time.deltaTime*10*(Time.timeScale<1?10:1));
		
		// The truck HP bar shows only while the coin truck exists and is within 5 units of the
		// player.
		if(SingletonBehaviour<GameManager>.instance.coinTruckBehaviour != null && Vector3.Distance(SingletonBehaviour<GameManager>.instance.coinTruckBehaviour.transform.position, SingletonBehaviour<GameManager>.instance.playerCarBehaviour.transform.position) <= 5) {
			coinTruckHpBar.transform.parent.gameObject.SetActive(true);
			coinTruckHpBar.fillAmount = SingletonBehaviour<GameManager>.instance.coinTruckBehaviour.hitPoints;
		} else coinTruckHpBar.transform.parent.gameObject.SetActive(false);
	}
}
