/*
 * Shows a mm:ss label, either counting down from countDownSeconds since SetStartTime or counting
 * up from when the timer starts. Counting down sets zero once no seconds remain.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	public UILabel guiTimer;
	public bool countDown;
	public bool zero = false;
	private float startTime;
	private float guiTime;
	private int roundedSeconds;
	private int displaySeconds;
	private int displayMinutes;
	public int countDownSeconds = 10;
	
	public int timeInSeconds {
		get { return roundedSeconds;}
	}
		
	private void Start() {
		guiTime = 0;
	}
	
	/// <summary>
	/// Time.time is the time since the game started, so the countdown measures from this call.
	/// </summary>
	public void SetStartTime() {
		startTime = Time.time;
		zero = false;
	}
	
	private void Update() {
		if(countDown == true)
		{
			guiTime = Time.time-startTime;
			// Whole elapsed seconds are dropped before subtracting: 10 seconds with 3.7 elapsed
			// gives 7, shown "00:07".
			roundedSeconds = Mathf.CeilToInt (countDownSeconds-(int)guiTime);
			if(roundedSeconds>0)
			{
				displaySeconds = roundedSeconds%60;
				displayMinutes = roundedSeconds/60;
			}
			else {
				displaySeconds = 0;
				displayMinutes = 0;
				zero = true;
			}
		}
		else
		{
			guiTime += Time.deltaTime;
			// Counting up shows whole seconds: 125.4 seconds shows "02:05".
			roundedSeconds = Mathf.CeilToInt ((int)guiTime);
			displaySeconds = roundedSeconds%60;
			displayMinutes = roundedSeconds/60;
		}
		guiTimer.text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
	}

}
