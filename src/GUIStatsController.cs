/*
 * Keeps the HP, speed, gold and score labels in step with the game manager. HP refreshes in Start
 * and when UpdateHp is called; the other labels refresh every frame.
 */
using UnityEngine;

public class GUIStatsController : SingletonBehaviour<GUIStatsController> {
	public UILabel HPLabel;
	public UILabel speedLabel;
	public UILabel coinsLabel;
	public UILabel scoreLabel;
	public Timer GameTimer;
	
	private void Start() {
		UpdateHp();
	}
	
	public void UpdateHp() {
		// playerHP is shown as a percentage of π: playerHP of π shows "HP: 100", π/2 shows "HP:
		// 50".
		HPLabel.text = "HP: "+(Mathf.RoundToInt(SingletonBehaviour<GameManager>.instance.playerHP*100/(Mathf.PI)));
	}
	
	public void UpdateCoins() {
		// When truckNo is not 1, a multiplier suffix is added, e.g. 40 gold with truckNo 3 shows
		// "Collected Gold: 40 x3".
		if(SingletonBehaviour<MobManager>.instance.truckNo == 1) coinsLabel.text = "Collected Gold: "+(SingletonBehaviour<GameManager>.instance.coins);
		else coinsLabel.text = "Collected Gold: "+(SingletonBehaviour<GameManager>.instance.coins)+" x"+SingletonBehaviour<MobManager>.instance.truckNo.ToString();
	}
	
	public void UpdateScore() {
		scoreLabel.text = "Score: "+(SingletonBehaviour<GameManager>.instance.score);
	}
	
	private void Update() {
		// Shown speed is speed times the car's multiplier times 10, rounded: 12.34 with multiplier
		// 1 shows "123km/h".
		speedLabel.text = (Mathf.RoundToInt (SingletonBehaviour<GameManager>.instance.speed*SingletonBehaviour<GameManager>.instance.playerCarBehaviour.speedMultipler*10)+"km/h");
		UpdateCoins();
		UpdateScore();
	}
}
