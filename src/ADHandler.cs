/*
 * Connects the menu buttons to ads and purchases. Buttons only set their `_pressed` flags when
 * touched; Update polls those flags each frame, clears them, and either shows the matching `SfAd`
 * or asks `Sparrow` for a promo or a restore. Show and hide events from `EventDispatcherMainMenu`
 * carry a camera id; that id decides which buttons get their renderers and colliders switched, and
 * which ads appear. Ads only appear while the "NoAdsUnlockAll" item is not owned. Sparrow's
 * purchase callbacks unlock every car addon once that item is owned. The static `_showingPromo`
 * flag is shared with CameraManager.
 */
using UnityEngine;

public class ADHandler : MonoBehaviour
{
	public static bool showEarnCoins = true;
	
	public GameObject _moreGamesButtonStart;
	public GameObject _moreGamesButtonSummary;
	public EarnCoinsButton _earnCoinsButton;
	public BuyButton _buyButton;
	public RestoreButton _restoreButton;
	
	public Camera _guiCameraStart;
	public Camera _guiCameraSummary;
	
	public SfAd _moreGames;
	public SfAd _mainMenu;
	public SfAd _gameOver;
	public SfAd _earnCoins;

	public CarAddons _carAddOns;
	
	public TextMesh _goldText;
	
	bool _isInMainMenu = false;
	bool _isInSummaryScreen = false;
	
	MoreGameButton _mgStartButton;
	MoreGameButton _mgSummaryButton;
	
	/// <summary>
	/// Static so CameraManager can read it. It is set when a promo is requested and cleared by
	/// either promo callback; while it is true, Update throws away every button press.
	/// </summary>
	public static bool _showingPromo = false;
	RaycastHit hit;

	int _summaryCamID;
	int _startCamID;

	int _idShow;
	int _idHide;
	
	/// <summary>
	/// Limits the main menu ad to the first time the start screen is shown. The summary screen also
	/// sets this flag, so once a summary has been shown the start screen shows no ad at all.
	/// </summary>
	bool _mainMenuAdShown = false;
	
	Sparrow _sparrow;
	
	/// <summary>
	/// Camera ids are cached here so onShow and onHide can match event ids against them. An
	/// unassigned camera leaves its id at 0. Ownership is checked at startup as well as in the
	/// purchase callbacks, so a purchase made earlier unlocks the addons again.
	/// </summary>
	void Awake()
	{
		EventDispatcherMainMenu.Show += onShow;
		EventDispatcherMainMenu.Hide += onHide;

		if (_guiCameraStart != null)
		{
			_startCamID = _guiCameraStart.GetComponent<CameraMenuParametrs>().id;
		}
		if (_guiCameraSummary != null)
		{
			_summaryCamID = _guiCameraSummary.GetComponent<CameraMenuParametrs>().id;
		}
		
		if (_moreGamesButtonStart != null)
		{
			_mgStartButton = _moreGamesButtonStart.GetComponent<MoreGameButton>();		
		}
		if (_moreGamesButtonSummary != null)
		{
			_mgSummaryButton = _moreGamesButtonSummary.GetComponent<MoreGameButton>();		
		}
		
		_sparrow = Sparrow.GetInstance();
		if (_sparrow != null)
		{
			_sparrow.onPromoPurchased += HandleonPromoPurchased;
			_sparrow.onPromoNotPurchased += HandleonPromoNotPurchased;
			_sparrow.onPurchaseComplete += HandleonPurchaseComplete;
			_sparrow.onTransactionsRestored += HandleonTransactionsRestored;
			
			if (_buyButton.HasBought())
			{
				_carAddOns.UnlockAll();
				_earnCoinsButton._unlockedAll = true;
			}
		}
		
	}

	/// <summary>
	/// Clears every pressed flag so that any touch already queued is dropped. Each button is
	/// null-checked, in the same way Update checks them.
	/// </summary>
	void ResetButtons()
	{
		if (_mgStartButton != null)
		{
			_mgStartButton._pressed = false;
		}
		if (_mgSummaryButton != null)
		{
			_mgSummaryButton._pressed = false;
		}
		if (_earnCoinsButton != null)
		{
			_earnCoinsButton._pressed = false;
		}
		if (_buyButton != null)
		{
			_buyButton._pressed = false;
		}
		if (_restoreButton != null)
		{
			_restoreButton._pressed = false;
		}
	}
	
	/// <summary>
	/// Either promo outcome ends the promo state and drops any touches made while the promo was up.
	/// </summary>
	void HandleonPromoNotPurchased()
	{
		_showingPromo = false;
		ResetButtons();
	}

	void HandleonPromoPurchased()
	{
		_showingPromo = false;
		ResetButtons();
		if (_buyButton.HasBought())
		{
			_earnCoinsButton._unlockedAll = true;
			_carAddOns.UnlockAll();
		}
		
		_buyButton.UpdateVisibility();
	}

	/// <summary>
	/// Restores and completed purchases ignore the callback argument; instead they re-check
	/// ownership, then refresh the buy button.
	/// </summary>
	void HandleonTransactionsRestored (bool obj)
	{
		if (_buyButton.HasBought())
		{
			_earnCoinsButton._unlockedAll = true;
			_carAddOns.UnlockAll();
		}
		
		_buyButton.UpdateVisibility();
	}

	void HandleonPurchaseComplete (string obj)
	{
		if (_buyButton.HasBought())
		{
			_earnCoinsButton._unlockedAll = true;
			_carAddOns.UnlockAll();
		}
		
		_buyButton.UpdateVisibility();
	}
	
	/// <summary>
	/// Unsubscribes from the static dispatcher and from Sparrow, so neither keeps calling handlers
	/// on a destroyed object.
	/// </summary>
	void OnDestroy()
	{
		EventDispatcherMainMenu.Show -= onShow;
		EventDispatcherMainMenu.Hide -= onHide;
		
		if (_sparrow != null)
		{
			_sparrow.onPromoPurchased -= HandleonPromoPurchased;
			_sparrow.onPromoNotPurchased -= HandleonPromoNotPurchased;
			_sparrow.onPurchaseComplete -= HandleonPurchaseComplete;
			_sparrow.onTransactionsRestored -= HandleonTransactionsRestored;
		}
	}
	
	/// <summary>
	/// The start screen re-enables the more-games, buy and restore buttons; the buy button then
	/// hides itself again if the item is owned. The summary screen shows its own more-games button
	/// and hides restore.
	/// </summary>
	void onShow(int id)
	{
		if (id == _startCamID)
		{
			_moreGamesButtonStart.GetComponentInChildren<Renderer>().enabled = true;
			_moreGamesButtonStart.GetComponent<BoxCollider>().enabled = true;
			
			_buyButton.GetComponentInChildren<Renderer>().enabled = true;
			_buyButton.GetComponent<BoxCollider>().enabled = true;
			_buyButton.UpdateVisibility();
			
			_restoreButton.GetComponentInChildren<SpriteRenderer>().enabled = true;
			_restoreButton.GetComponent<BoxCollider>().enabled = true;
			
			if ( ! _mainMenuAdShown )
			{
				_mainMenuAdShown = true;
				if ( ! _buyButton.HasBought())
				{
					_mainMenu.ShowAd();
				}
			}
		}
		if (id == _summaryCamID)
		{
			_moreGamesButtonSummary.GetComponentInChildren<Renderer>().enabled = true;
			_moreGamesButtonSummary.GetComponent<BoxCollider>().enabled = true;
			_restoreButton.GetComponentInChildren<SpriteRenderer>().enabled = false;
			_restoreButton.GetComponent<BoxCollider>().enabled = false;

			// The game-over ad is shown only in single player and only without the purchase. It
			// can run on every summary screen.
			if (!_buyButton.HasBought() && STARTGAME.GameMode == STARTGAME.GAME_MODES.SINGLE_PLAYER)
			{
				_gameOver.ShowAd();
			}
			_mainMenuAdShown = true;
		}
	}
	
	/// <summary>
	/// Hiding mirrors onShow for the buttons that screen owns.
	/// </summary>
	void onHide(int id)
	{
		if (id == _startCamID)
		{
			_moreGamesButtonStart.GetComponentInChildren<Renderer>().enabled = false;
			_moreGamesButtonStart.GetComponent<BoxCollider>().enabled = false;

			_buyButton.GetComponentInChildren<Renderer>().enabled = false;
			_buyButton.GetComponent<BoxCollider>().enabled = false;
			
			_restoreButton.GetComponentInChildren<SpriteRenderer>().enabled = false;
			_restoreButton.GetComponent<BoxCollider>().enabled = false;
		}
		if (id == _summaryCamID)
		{
			_moreGamesButtonSummary.GetComponentInChildren<Renderer>().enabled = false;
			_moreGamesButtonSummary.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		// This runs before the flag checks below, so touches made while an ad or promo is up never
		// trigger anything.
		if (_showingPromo || SfAd.IsAdActive())
		{
			ResetButtons();
		}
		
		if (_mgStartButton != null && _mgStartButton._pressed)
		{
			_mgStartButton._pressed = false;
			_moreGames.ShowAd();
		}
		
		if (_mgSummaryButton != null && _mgSummaryButton._pressed)
		{
			_mgSummaryButton._pressed = false;
			_moreGames.ShowAd();
		}
		
		if (_earnCoinsButton != null && _earnCoinsButton._pressed)
		{
			_earnCoinsButton._pressed = false;
			_earnCoins.ShowAd();
		}
		
		// The flag is cleared even when Sparrow is missing, so a press without Sparrow is simply
		// dropped.
		if (_buyButton != null && _buyButton._pressed)
		{
			_buyButton._pressed = false;
			if (_sparrow != null)
			{
				_showingPromo = true;
				_sparrow.ShowPromo("promo1");
			}
		}
		
		if (_restoreButton != null && _restoreButton._pressed)
		{
			_restoreButton._pressed = false;
			if (_sparrow != null)
			{
				_sparrow.RestoreTransactions();
			}
		}
		
		if (_goldText != null)
		{
			// Refreshed every frame from `PlayerPreferences.coins` through `DotString.Convert`.
			_goldText.text = DotString.Convert(PlayerPreferences.coins);
		}
	}
}
