/*
 * Menu button that only records touches in `_pressed`; ADHandler turns them into a restore call.
 */
using UnityEngine;

public class RestoreButton : MenuButton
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
