// Stand-in for the publisher's Sparrow SDK: config, biller, ads, promo and wallet, enough for the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Sparrow : MonoBehaviour
{
	public enum AndroidStore { GooglePlay, Amazon, NokiaStore }

	public AndroidStore androidStore;
	public string vcName = "Coins";
	public string teldanexId = string.Empty;
	/// <summary>The ad Quit shows when asked.</summary>
	public SfAd exitAd;

	public event Action onPromoPurchased;
	public event Action onPromoNotPurchased;
	public event Action onRequestPromo;
	public event Action<string> onPurchaseComplete;
	public event Action<bool> onTransactionsRestored;

	static Sparrow instance;
	SfLibBillerManager.SfLibBillerIntegration biller;

	public static Sparrow GetInstance ()
	{
		return instance ? instance : null;
	}

	/// <summary>Reads the config, starts the biller for the store and lets the configs under it register their integrations.</summary>
	void Awake ()
	{
		if (instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		SparrowConfigIO.Load();
		androidStore = SparrowConfigIO._store;
		SfLibBillerManager._purchases = GetComponentsInChildren<SfPurchase>(true).ToList();
#if NOKIAX
		if (androidStore == AndroidStore.NokiaStore)
			biller = GetComponentInChildren<SfNokiaBillerConfig>().Initialize();
		else
#endif
			biller = GetComponentInChildren<SfUnibillConfig>().Initialize();
		biller.DoInitialise();
		BroadcastMessage("SfStart");
	}

	public void ShowPromo (string promoName)
	{
		Debug.Log("Sparrow: promo " + promoName);
		GetComponentInChildren<SfLunaPromo>().On(true);
	}

	public void PromoNotPurchased (bool closedByUser)
	{
		if (onPromoNotPurchased != null) onPromoNotPurchased();
	}

	public void InitiatePurchase (string purchaseId, bool fromPromo)
	{
		Debug.Log("Sparrow: purchase " + purchaseId);
		biller.DoInitiatePurchase(purchaseId);
	}

	public void RestoreTransactions ()
	{
		Debug.Log("Sparrow: restore transactions");
		biller.DoRestoreTransactions();
	}

	/// <summary>A good the game sells, or null for an unknown id.</summary>
	public SfVirtualGood VgGetItem (string id)
	{
		return SfLibBillerManager._purchases.Any(p => p._id == id) ? new SfVirtualGood(id, biller) : null;
	}

	public int VcGetAmount ()
	{
		return SfpAPI.GetCoins();
	}

	public void VcReward (int amount, string reason)
	{
		Debug.Log("Sparrow: " + amount + " " + vcName + " for " + reason);
		PlayerPrefs.SetInt(SfpAPI.coinsKey, SfpAPI.GetCoins() + amount);
	}

	public void VgReward (string id, int amount, string reason)
	{
		Debug.Log("Sparrow: " + amount + " " + id + " for " + reason);
		PlayerPrefs.SetInt(SfVirtualGood.rewardKey + id, PlayerPrefs.GetInt(SfVirtualGood.rewardKey + id) + amount);
	}

	public void Quit (bool showAd)
	{
		if (showAd && exitAd != null) exitAd.ShowAd();
		Application.Quit();
	}

	internal void PurchaseComplete (string id)
	{
		if (onPurchaseComplete != null) onPurchaseComplete(id);
		ClosePromo(true);
	}

	internal void PurchaseNotComplete (string id)
	{
		ClosePromo(false);
	}

	internal void TransactionsRestored (bool success)
	{
		if (onTransactionsRestored != null) onTransactionsRestored(success);
	}

	/// <summary>An answer from the store closes an open promo and tells whether it was bought.</summary>
	void ClosePromo (bool bought)
	{
		SfLunaPromo promo = GetComponentInChildren<SfLunaPromo>();
		if (promo == null || !promo.isOn) return;
		promo.On(false);
		if (bought)
		{
			if (onPromoPurchased != null) onPromoPurchased();
		}
		else PromoNotPurchased(false);
	}
}

/// <summary>A good sold through the biller; its quantity is the biller's count, plus goods rewarded for a consumable.</summary>
public class SfVirtualGood
{
	internal const string rewardKey = "sf-vg-";
	readonly string id;
	readonly SfLibBillerManager.SfLibBillerIntegration biller;

	internal SfVirtualGood (string id, SfLibBillerManager.SfLibBillerIntegration biller)
	{
		this.id = id;
		this.biller = biller;
	}

	public string title { get { return biller.GetPurchaseTitle(id); } }

	public int GetQuantity ()
	{
		bool consumable = SfLibBillerManager._purchases.Any(p => p._id == id && p._consumable);
		return biller.GetPurchaseCount(id) + (consumable ? PlayerPrefs.GetInt(rewardKey + id) : 0);
	}
}

/// <summary>The wallet: coins kept in PlayerPrefs "coinz".</summary>
public static class SfpAPI
{
	internal const string coinsKey = "coinz";

	public static int GetCoins ()
	{
		return PlayerPrefs.GetInt(coinsKey);
	}

	public static void SpendCoins (int amount)
	{
		PlayerPrefs.SetInt(coinsKey, GetCoins() - amount);
	}

	public static void TrackItemBuy (string item, int amount, int price)
	{
		Debug.Log("Sparrow: bought " + amount + " " + item + " for " + price);
	}
}

public class SfPurchase : MonoBehaviour
{
	[Serializable]
	public class StoreId
	{
		public bool _override;
		public string _id = string.Empty;
	}

	public string _id = string.Empty;
	public bool _consumable;
	public StoreId _googlePlay = new StoreId();
	public StoreId _amazonAppStore = new StoreId();
	public StoreId _appleAppStore = new StoreId();
	public StoreId _macAppStore = new StoreId();
	public StoreId _windowsPhone8AppStore = new StoreId();
	public StoreId _windowsAppStore = new StoreId();
	public StoreId _nokiaAppStore = new StoreId();
}

public class SfLibBillerManager
{
	public static List<SfPurchase> _purchases = new List<SfPurchase>();

	/// <summary>A store's biller; its callbacks reach the game through Sparrow's events.</summary>
	public abstract class SfLibBillerIntegration
	{
		public enum enSfBillerResult { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

		public abstract bool DoInitialise ();
		public abstract bool DoInitiatePurchase (SfPurchase item);
		public abstract bool DoInitiatePurchase (string purchaseId);
		public abstract string GetPurchasePrice (string purchaseId);
		public abstract string GetPurchaseTitle (string purchaseId);
		public abstract int GetPurchaseCount (SfPurchase item);
		public abstract int GetPurchaseCount (string purchaseId);
		public abstract bool DoRestoreTransactions ();

		protected void OnBillerReady (enSfBillerResult result)
		{
			Debug.Log("Sparrow: biller ready " + result);
		}

		protected void OnPurchaseComplete (string id, string receipt)
		{
			Debug.Log("Sparrow: purchase complete " + id);
			if (Sparrow.GetInstance() != null) Sparrow.GetInstance().PurchaseComplete(id);
		}

		protected void OnPurchaseFailed (string id)
		{
			Debug.Log("Sparrow: purchase failed " + id);
			if (Sparrow.GetInstance() != null) Sparrow.GetInstance().PurchaseNotComplete(id);
		}

		protected void OnPurchaseCancelled (string id)
		{
			Debug.Log("Sparrow: purchase cancelled " + id);
			if (Sparrow.GetInstance() != null) Sparrow.GetInstance().PurchaseNotComplete(id);
		}

		protected void OnPurchaseRefunded (string id)
		{
			Debug.Log("Sparrow: purchase refunded " + id);
		}

		protected void OnTransactionsRestored (bool success)
		{
			Debug.Log("Sparrow: transactions restored " + success);
			if (Sparrow.GetInstance() != null) Sparrow.GetInstance().TransactionsRestored(success);
		}
	}
}
