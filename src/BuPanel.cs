/*
 * Purchase panel for one camera-linked menu slot, driven by the static EventDispatcherMainMenu
 * events. Awake reads the slot id from the parent's CameraMenuParametrs and subscribes to the
 * events; Show, Hide and OnUpdate act only when the event id matches that slot id. OnUpdate fills
 * in the price text and switches between the buy control (price above zero) and the 'have' label
 * (price zero, with text chosen by type). A touch buys only when the buy control is active and the
 * coins cover ItemSelector.price. Buy spends the coins, unlocks the part for the current car, then
 * raises an update for MainMenuManager's current id.
 */
using UnityEngine;

public class BuPanel : MenuButton 
{
	public ItemType type;
	
	public TextMesh price;
	public GameObject buy;
	public TextMesh have;
	
	/// <summary>
	/// Stays 0 when the parent is missing or has no CameraMenuParametrs, so the panel then answers
	/// only to id 0.
	/// </summary>
	int id;
	
    void Start () 
	{
		base.Start();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	void GetIdFromCamera()
	{
		if(transform.parent && transform.parent.GetComponent<CameraMenuParametrs>())
		{
			id = transform.parent.GetComponent<CameraMenuParametrs>().id;
		}
	}
	
	void Buy()
	{
		
		switch(type)
		{
			case ItemType.SPOILER:
			SfpAPI.SpendCoins(ItemSelector.price);
			SfpAPI.TrackItemBuy(CarInMainMenu.instance.carAddonsForCurrentCar.UnlockSpoiler(),1,ItemSelector.price);
				break;
			
			case ItemType.BUMPER:
			SfpAPI.SpendCoins(ItemSelector.price);
			SfpAPI.TrackItemBuy(CarInMainMenu.instance.carAddonsForCurrentCar.UnlockBumper(),1,ItemSelector.price);
				break;
			
			case ItemType.NEON:
			SfpAPI.SpendCoins(ItemSelector.price);
			SfpAPI.TrackItemBuy(CarInMainMenu.instance.carAddonsForCurrentCar.UnlockNeon(),1,ItemSelector.price);
				break;
			
			case ItemType.CAR:
			SfpAPI.SpendCoins(ItemSelector.price);
			CarInMainMenu.instance.UnlockCar();
				break;
			
			case ItemType.CARPAINT:
			SfpAPI.SpendCoins(ItemSelector.price);
			SfpAPI.TrackItemBuy(CarInMainMenu.instance.carAddonsForCurrentCar.UnlockCarPaint(),1,ItemSelector.price);
				break;
			
			case ItemType.RIMS:
			SfpAPI.SpendCoins(ItemSelector.price);
			SfpAPI.TrackItemBuy(CarInMainMenu.instance.carAddonsForCurrentCar.UnlockRims(),1,ItemSelector.price);

				break;
		}
		gameObject.SetActive(false);
		// Other panels with the matching id pick up the new price here. If this panel's own id
		// matches, OnUpdate reactivates it, which is why Hide(id) runs afterwards.
		EventDispatcherMainMenu.OnUpdate(MainMenuManager.instance.currentId);
		
		Hide(id);
	}
	
	void OnDestroy()
	{
		// Removes the handlers so the static events do not call into a destroyed panel.
		EventDispatcherMainMenu.EventUpdate -= OnUpdate;
		EventDispatcherMainMenu.Show -= Show;
		EventDispatcherMainMenu.Hide -= Hide;
	}
	
	void Awake()
	{
		GetIdFromCamera();
		
		EventDispatcherMainMenu.EventUpdate += OnUpdate;
		EventDispatcherMainMenu.Show += Show;
		EventDispatcherMainMenu.Hide += Hide;
	}
	
	void Show(int _id)
	{
		if(id == _id)
		{
			if(ItemSelector.price == 0)
				Hide (_id);
			else
				gameObject.SetActive(true);
			
		}
	}
	
	void Hide(int _id)
	{
		if(id == _id)
		{
			gameObject.SetActive(false);
		}
	}
		
	void OnUpdate(int _id)
	{
		if(id == _id)
		{
			gameObject.SetActive(true);	
			
			if(ItemSelector.price == 0)
			{
				price.text = DotString.Convert(ItemSelector.price);
				buy.SetActive(false);
				have.gameObject.SetActive(true);
				switch(type)
				{
					case ItemType.SPOILER:
						have.text = "I have this spoiler";			
					break;
					case ItemType.BUMPER:
						have.text = "I have this armor";			
					break;
					case ItemType.NEON:
						have.text = "I own this neon";
					if(CarInMainMenu.instance.carAddonsForCurrentCar.currentNeon == 0)
						have.text = string.Empty;
					break;
					case ItemType.CAR:
						have.text = string.Empty;			
					break;
					case ItemType.CARPAINT:
						have.text = string.Empty;			
					break;
					case ItemType.RIMS:
						have.text = "I have these rims";			
					break;
				}
			}
			else
			{
				buy.SetActive(true);
				price.text = DotString.Convert(ItemSelector.price);
				have.gameObject.SetActive(false);
			}
		}
	}
	
	public override void OnTouch ()
	{
		if(buy.activeSelf && ItemSelector.price <= SfpAPI.GetCoins())
		{
			Buy();
		}
		else
		{
		}
	}
}
