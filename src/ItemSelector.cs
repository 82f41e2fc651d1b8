using UnityEngine;

/// <summary>
/// Steps its kind of item on the current bus and shows the step's price on the buy panel of its
/// screen.
/// </summary>
public class ItemSelector : MenuButton
{
	public ItemType type;
	public bool next = true;

	/// <summary>The price of the item shown; 0 when it is owned.</summary>
	public static int price;

	public static void ResetPrice ()
	{
		price = 0;
	}

	public override void OnTouch ()
	{
		CarAddons car = CarInMainMenu.instance.carAddonsForCurrentCar;
		if (type != ItemType.CAR)
			car.ResetAddonsForNewSelector(type);

		switch (type)
		{
			case ItemType.CAR:
				CarInMainMenu.instance.NextCar(next);
				price = CarInMainMenu.instance.GetPrice();
				break;
			case ItemType.CARPAINT:
				price = car.GetCarPaintPrice(car.SetCarPaintIter(next));
				break;
			case ItemType.SPOILER:
				price = car.GetSpoilerPrice(car.SetSpoilerIter(next));
				break;
			case ItemType.BUMPER:
				price = car.GetBumperPrice(car.SetBumperIter(next));
				break;
			case ItemType.NEON:
				price = car.GetNeonPrice(car.SetNeonIter(next));
				break;
			case ItemType.RIMS:
				price = car.GetRimsPrice(car.SetRimsIter(next));
				break;
		}

		EventDispatcherMainMenu.OnUpdate(transform.parent.GetComponent<CameraMenuParametrs>().id);
	}
}
