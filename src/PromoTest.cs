/*
 * Drives a manual test screen for promos, purchases and ads through the Sparrow singleton. Start
 * makes every promo request show "promo1". Update quits on Escape. OnGUI draws the test buttons
 * and the virtual-currency amount, and hides them while an ad is active.
 */
using UnityEngine;

public class PromoTest : MonoBehaviour
{

	public SfAd _ad;
	public SfAd _moreGames;

	private bool _promo = false;
	private bool _quit = false;
	private LgGIF.Image _image;

	// Use this for initialization
	void Start () {
		Sparrow.GetInstance().onRequestPromo += HandleonRequestPromo;
	}

	void HandleonRequestPromo ()
	{
		Sparrow.GetInstance().ShowPromo("promo1");
	}

	// Update is called once per frame
	void Update () {
		// GetKey stays true on every frame the key is held, so the _quit flag makes Quit run once
		// rather than once per frame.
		if (Input.GetKey(KeyCode.Escape) && !_quit && !SfAd.IsAdActive())
		{
			_quit = true;
			Sparrow.GetInstance().Quit(true);
		}
	}

	void OnGUI()
	{
		if (!SfTeldanexAdsConfig.IsAdActive()) 
		{
			if (GUI.Button (new Rect (10, 10, 200, 100), "Show Promo"))
			{
				Sparrow.GetInstance().ShowPromo("promo1");
			}
			if (GUI.Button (new Rect (10, 220, 200, 100), "Buy consumable"))
			{
				Sparrow.GetInstance().InitiatePurchase("com.sparrow.test.consumable1", false);
			}
			GUI.Label(new Rect(10, 330, 200, 20), "VC:" + Sparrow.GetInstance().VcGetAmount());

			GUI.Label(new Rect(300, 0, 200, 20), "Belvinix Stream ID: " + Sparrow.GetInstance().teldanexId);

			if (GUI.Button (new Rect (300, 30, 200, 100), "Show ad: " + _ad.placement))
			{
				_ad.ShowAd();
			}

			if (GUI.Button (new Rect (300, 150, 200, 100), "More Games: " + _moreGames.placement))
			{
				_moreGames.ShowAd();
			}

			if (GUI.Button (new Rect (300, 300, 200, 100), "GIF"))
			{
				Application.LoadLevel("empty");
			}
		}
	}
}
