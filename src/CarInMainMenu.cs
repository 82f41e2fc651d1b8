/*
 * Singleton that holds the menu's cars, each a CarAddons object, and shows one at a time.
 * currenCar indexes carAddons; NextCar steps it cyclically, and HideAndShow activates only that
 * car and resets its addons. The choice is written to PlayerPreferences.selectedCar only when that
 * car is unlocked, so browsing locked cars keeps the saved choice.
 */
using UnityEngine;

public class CarInMainMenu : MonoBehaviour {
	
	
	public CarAddons[] carAddons;
	
	public int currenCar;
	
	public CarAddons carAddonsForCurrentCar
	{
		get{return carAddons[currenCar];}
	}
	
	public void ResetAllCars()
	{
		for(int i = 0; i < carAddons.Length; i ++)
		{
			carAddons[i].ResetAddons();
		}
	}
	
	static CarInMainMenu _instance;
	public static CarInMainMenu instance 
	{
		get {return _instance; }
	}
	
	void Awake()
	{
		_instance = this;
	}
	void HideAndShow()
	{
		for(int i =0; i < carAddons.Length; i ++)
		{
			if(i == currenCar)
			{
				carAddons[i].gameObject.SetActive(true);
				carAddons[i].ResetAddons();
			}
			else
			{
				carAddons[i].gameObject.SetActive(false);
			}
		}
	}
	
	
	
	public void NextCar(bool next)
	{
		
		if(next)
		{
			currenCar = (currenCar + 1) % carAddons.Length;
		}
		else
		{
			// Adding the length keeps the left operand non-negative: with 4 cars at index 0, (4 +
			// -1) % 4 = 3.
			currenCar = (carAddons.Length + (currenCar - 1)) % carAddons.Length;
		}
		
		
		if(PlayerPreferences.unlockedCars[currenCar])
		{
			PlayerPreferences.selectedCar = currenCar;
		}
		HideAndShow();
	}
	
	
	// Use this for initialization
	void Start () 
	{
		currenCar = PlayerPreferences.selectedCar;
		HideAndShow();
	}
	
	public CarAddons GetCarAddons()
	{
		return carAddons[currenCar];
	}
	

	
	/// <summary>
	/// An unlocked car costs 0; a locked one reads PartPrice from the car's object.
	/// </summary>
	public int GetPrice()
	{
		if(PlayerPreferences.unlockedCars[currenCar] == false)
		{
			return carAddonsForCurrentCar.gameObject.GetComponent<PartPrice>().price;
		}
		
		return 0;
	}
	
	public void UnlockCar()
	{
		PlayerPreferences.unlockedCars[currenCar] = true;
		PlayerPreferences.selectedCar = currenCar;
		PlayerPreferences.SavePreferences();
	}
	
	public void Reset(){
		while(!PlayerPreferences.unlockedCars[PlayerPreferences.selectedCar]){
			PlayerPreferences.selectedCar--;
		}
		currenCar = PlayerPreferences.selectedCar;
		HideAndShow();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
