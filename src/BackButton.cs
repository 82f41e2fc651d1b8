/*
 * Menu button that, when touched, resets the menu cars and the item price, then goes back one
 * screen.
 */
using UnityEngine;

public class BackButton : MenuButton
{
	void Start ()
	{
		base.Start();
	}
	
	void Update ()
	{
	}
	
	public override void OnTouch()
	{
		CarInMainMenu.instance.ResetAllCars();
		CarInMainMenu.instance.Reset();
		ItemSelector.ResetPrice();
		MainMenuManager.instance.Back();
	}
}
