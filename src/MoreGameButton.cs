/*
 * Menu button that only records touches in `_pressed` for ADHandler to handle.
 */
using UnityEngine;

public class MoreGameButton : MenuButton
{
	public bool _pressed = false;

	void Start ()
	{	
		base.Start();
	}
	
	void Update ()
	{
	}
	
	public override void OnTouch()
	{
		_pressed = true;
	}
}
