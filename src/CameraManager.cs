/*
 * Moves one camera between menu viewpoints. Each viewpoint is a `CameraMenuParametrs` with an id
 * and a speed. ChangeCamera sets the target viewpoint; Update eases the transform toward it while
 * `mainMenuOn` is set, and QuickCamera jumps there instantly. The two Setup methods switch to the
 * start or summary viewpoint and then fire a hide event for every camera id, followed by a show
 * event for the chosen id, which ADHandler uses to switch buttons. Escape goes back one menu
 * level, quits from menu 0, or cancels an open promo.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour
{
	static CameraManager _instance;
	
	public GameObject gamePlayControl;
	public GameObject allerts;
	public Transform currentCamera;
	public bool mainMenuOn = false;
	public int summaryScreenId = 0; 

	public List<CameraMenuParametrs> cameras = new List<CameraMenuParametrs>();
	public float speed = 1;
	
	public static CameraManager instance
	{
		get{ return _instance; }
	}
	
	void Awake()
	{
		_instance = this;
		// The list is sorted by id through `CameraMenuParametrs.CompareTo`, so list positions
		// follow ascending ids.
		cameras.Sort();
	}
	
	/// <summary>
	/// The lookup is by list position, not by id. The two coincide when the ids run 0, 1, 2 and so
	/// on.
	/// </summary>
	public void ChangeCamera(int id)
	{			
		speed = cameras[id].GetComponent<CameraMenuParametrs>().speed;
		currentCamera = cameras[id].transform;
	}
	
	
	
	public void TurnOffOnGui(bool active)
	{
	}
	
	public void TurnOffOnHud(bool active)
	{
	}
	
	public void SetupForLevel()
	{
		TurnOffOnHud(true);
		TurnOffOnGui(true);
	}
	
	void MenuSetup()
	{
		//Hide GUI
		TurnOffOnHud(false);
		TurnOffOnGui(false);
		mainMenuOn = true;
	}
	
	public void SetupForMainMenu()
	{
		MenuSetup();
		QuickCamera(0);

		// Hiding every camera before showing one leaves only the chosen screen's buttons active.
		foreach(CameraMenuParametrs cam in cameras)
		{
			EventDispatcherMainMenu.OnHide(cam.id);
		}
		
		EventDispatcherMainMenu.OnShow(0);
	}
	
	public void QuickCamera(int i)
	{
		transform.position = cameras[i].transform.position;
		transform.rotation = cameras[i].transform.rotation;
		ChangeCamera(i);
	}
	
	public void SetupForSummaryScreen()
	{
		MenuSetup();
		QuickCamera(summaryScreenId);

		foreach(CameraMenuParametrs cam in cameras)
		{
			EventDispatcherMainMenu.OnHide(cam.id);
		}

		EventDispatcherMainMenu.OnShow(summaryScreenId);
		
		// Cheers when the last score equals the top entry of the hi-score list, and boos
		// otherwise.
		if (PlayerPreferences.lastScore == PlayerPreferences.GetHiScores()[0])
		{
			BusBeatManager.instance.cheer.Play();	
		}
		else
		{
			BusBeatManager.instance.boo.Play();
		}
		
		FadeIn.instance.DoFadeIn();
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
		if (mainMenuOn)
		{
			// Lerp factor is speed × 8 × deltaTime. For example, speed 1 at 60 fps closes about
			// 13% of the remaining distance each frame.
			transform.position = Vector3.Lerp (transform.position, currentCamera.position, speed * 8 * Time.deltaTime);
			transform.rotation = Quaternion.Slerp (transform.rotation, currentCamera.rotation, speed * 3 *.5f * Time.deltaTime);
		}
		
		// Escape does nothing here while an ad or promo is active. From menu 0 it quits, passing
		// Sparrow whether the purchase is owned; deeper menus go back with the same steps
		// BackButton uses.
		if ( Input.GetKeyDown( KeyCode.Escape ) && !SfAd.IsAdActive() && !ADHandler._showingPromo) 
		{
			if (MainMenuManager.instance.currentId == 0)
			{
				Debug.Log("CAMERA QUIT!");
				
				if (Sparrow.GetInstance() != null)
				{
					if (HasBought())
					{
						Sparrow.GetInstance().Quit(false);
					}
					else
					{
						Sparrow.GetInstance().Quit(true);
					}
				}
				else
				{
					Application.Quit();
				}
			}
			else
			{
				CarInMainMenu.instance.ResetAllCars();
				CarInMainMenu.instance.Reset();
				ItemSelector.ResetPrice();
				MainMenuManager.instance.Back();
			}
		}
		else if (Input.GetKeyDown( KeyCode.Escape ) && ADHandler._showingPromo)
		{
			if (Sparrow.GetInstance() != null)
			{
				Sparrow.GetInstance().PromoNotPurchased(true);
				Sparrow.GetInstance().GetComponentInChildren<SfLunaPromo>().On(false);
			}
		}
	}
	
	/// <summary>
	/// Same ownership test as `BuyButton.HasBought`, but it looks the item up again on every call.
	/// </summary>
	private bool HasBought()
	{
		Sparrow _sparrow  = null;
		SfVirtualGood _purchase = null;
		bool returnValue = false;
		
		_sparrow = Sparrow.GetInstance();
		if (_sparrow != null)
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
}
