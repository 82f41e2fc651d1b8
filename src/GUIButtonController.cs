/*
 * Maps an on-screen button to one player action chosen by its action field, forwarding to the
 * player's car from the game manager or to the GUI controller for pause.
 */
using UnityEngine;

public class GUIButtonController : MonoBehaviour {
	public enum Actions {TurnLeft, TurnRight, HandBrake, Turbo, Pause};
	public Actions action;
	
	private bool turboOn = false;
	
	/// <summary>
	/// Steering and pause fire only when the button goes down; handbrake and turbo receive both the
	/// press and the release, so they start on press and stop on release.
	/// </summary>
	private void OnPress(bool pressed) {
		//Pressed
		if(pressed) {
			switch(action) {
				case Actions.TurnLeft: TurnLeft (); break;
				case Actions.TurnRight: TurnRight (); break;
				case Actions.Pause: Pause (); break;
			}
		}
		switch(action) {
			case Actions.HandBrake: HandBrake(pressed); break;
			case Actions.Turbo: Turbo(pressed); break;
		}
	}
	
	private void TurnLeft() {
		// -1 moves one track left; TurnRight passes +1 for the other side.
		SingletonBehaviour<GameManager>.instance.playerCarBehaviour.ChangeTrack(-1);
	}
	
	private void TurnRight() {
		SingletonBehaviour<GameManager>.instance.playerCarBehaviour.ChangeTrack(1);
	}
	
	private void HandBrake(bool pressed) {
		if(pressed) {
			SingletonBehaviour<GameManager>.instance.playerCarBehaviour.StartBraking();
		} else {
			SingletonBehaviour<GameManager>.instance.playerCarBehaviour.StopBraking();
		}
	}

	private void Turbo(bool pressed) {
		if(pressed) {
			SingletonBehaviour<GameManager>.instance.playerCarBehaviour.StartTurbo();
		} else {
			SingletonBehaviour<GameManager>.instance.playerCarBehaviour.StopTurbo();
		}
	}

	private void Pause() {
		SingletonBehaviour<GUIController>.instance.Pause();
	}
}
