/*
 * Purchase button that records touches in `_pressed` for ADHandler to act on, and hides itself
 * once the "NoAdsUnlockAll" item is owned.
 */
using UnityEngine;

public class BuyButton : MenuButton
{
	public bool _pressed = false;
	public Renderer[] _renderers;

	Sparrow _sparrow;
	SfVirtualGood _purchase;
	
	void Start ()
	{	
		base.Start();
		UpdateVisibility();
	}
	
	/// <summary>
	/// Sparrow and the item are fetched on first use and cached. The result is true only when the
	/// item's quantity is above zero, so it is false whenever Sparrow is unavailable.
	/// </summary>
	public bool HasBought()
	{
		bool returnValue = false;

		if (_sparrow == null)
		{
			_sparrow = Sparrow.GetInstance();
		}
		
		if (_sparrow != null && _purchase == null)
		{
			_purchase = _sparrow.VgGetItem("NoAdsUnlockAll");
		}
		
		if (_purchase != null)
		{
			if (_purchase.GetQuantity() > 0)
			{
				returnValue = true;
			}
		}
		
		return returnValue;
	}
	
	/// <summary>
	/// Disables the collider and every listed renderer together, so a hidden button cannot be
	/// touched.
	/// </summary>
	public void UpdateVisibility()
	{
		bool visible = !HasBought();
		collider.enabled = visible;
		
		foreach (Renderer renderer in _renderers)
		{
			renderer.enabled = visible;
		}
	}
	
	void Update ()
	{
	}
	
	public override void OnTouch()
	{
		_pressed = true;
	}
}
