/*
 * Same cycling and show-one logic as a singleton for CarAddonsEnemy objects, but Start always
 * opens on index 0 rather than on the saved selection. NextCar, GetPrice, UnlockCar and Reset
 * still read and write PlayerPreferences.unlockedCars and selectedCar, using this list's index.
 */
using UnityEngine;

public class CarInMainMenuEnemy : MonoBehaviour {
	
	
	public CarAddonsEnemy[] carAddons;
	
	public int currenCar;
	
	public CarAddonsEnemy carAddonsForCurrentCar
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
	
	static CarInMainMenuEnemy _instance;
	public static CarInMainMenuEnemy instance 
	{
		get {return _instance; }
	}
	
	void Awake()
	{
		_instance = this;
	}
	/// <summary>
	/// Each car that is shown again gets ResetAddons, so its addons go back to their reset state on
	/// every switch.
	/// </summary>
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
			// With 3 cars at index 0, (3 + (0 - 1)) % 3 = 2, which wraps to the last car.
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
		currenCar = 0;
		HideAndShow();
	}
	
	public CarAddonsEnemy GetCarAddons()
	{
		return carAddons[currenCar];
	}
	

	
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
		// Steps selectedCar down until it reaches an unlocked entry, then shows that car.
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
