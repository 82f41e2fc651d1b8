/*
 * Earn-coins button that records touches in `_pressed` for ADHandler. Every frame it hides its
 * collider and renderers while its ad is invalid or everything is unlocked, and shows them
 * otherwise.
 */
using UnityEngine;

public class EarnCoinsButton : MenuButton
{
	public bool _pressed = false;
	public SfAd _earnCoins;
	
	public Renderer[] _renderers;
	
	public bool _unlockedAll = false;
	
	void Start ()
	{
		base.Start();
	}

	void Update()
	{
		if (_earnCoins.invalid || _unlockedAll)
		{
			collider.enabled = false;
			
			foreach(Renderer renderer in _renderers)
			{
				renderer.enabled = false;
			}
		}
		else
		{
			collider.enabled = true;
			
			foreach(Renderer renderer in _renderers)
			{
				renderer.enabled = true;
			}
		}
	}
	
	public override void OnTouch()
	{
		_pressed = true;
	}
}
