// Stand-in for the OpenIAB billing plug-in used by the Nokia X store: the store answers unpaid unless a test marked an item paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace OnePF
{
	public static class OpenIAB_Android
	{
		public const string STORE_NOKIA = "com.nokia.nstore";
	}

	public class Purchase
	{
		public string Sku { get; internal set; }
	}

	public class Inventory
	{
		readonly List<Purchase> purchases;

		internal Inventory (IEnumerable<Purchase> purchases) { this.purchases = purchases.ToList(); }

		public List<string> GetAllOwnedSkus () { return purchases.Select(p => p.Sku).ToList(); }
		public List<Purchase> GetAllPurchases () { return purchases.ToList(); }
	}

	public static class OpenIAB
	{
		/// <summary>Whether the store's billing service answers; off, init and queries fail.</summary>
		public static bool serviceAvailable = true;

		static bool initialised;
		static readonly Dictionary<string, string> skuMap = new Dictionary<string, string>();
		static readonly HashSet<string> paidInStore = new HashSet<string>();
		static readonly List<Purchase> owned = new List<Purchase>();

		/// <summary>For tests only: the store account has paid for the sku, or not.</summary>
		public static void SetPaidInStore (string sku, bool paid)
		{
			if (paid) paidInStore.Add(sku);
			else paidInStore.Remove(sku);
		}

		/// <summary>
		/// In this stub storeName is ignored and one mapping serves every store, unlike OpenIAB,
		/// which keeps a separate sku map for each store name.
		/// </summary>
		public static void mapSku (string sku, string storeName, string storeSku)
		{
			skuMap[sku] = storeSku;
		}

		public static void init (Dictionary<string, string> storeKeys)
		{
			initialised = serviceAvailable;
			if (initialised) Raise(OpenIABEventManager.billingSupportedEvent);
			else if (OpenIABEventManager.billingNotSupportedEvent != null) OpenIABEventManager.billingNotSupportedEvent("billing service unavailable");
		}

		public static void purchaseProduct (string sku)
		{
			Debug.Log("OpenIAB: purchase " + (skuMap.ContainsKey(sku) ? skuMap[sku] : sku));
			if (!initialised || !paidInStore.Contains(sku))
			{
				Raise(OpenIABEventManager.purchaseFailedEvent, "the store answered unpaid");
				return;
			}
			Purchase purchase = new Purchase { Sku = sku };
			owned.Add(purchase);
			Raise(OpenIABEventManager.purchaseSucceededEvent, purchase);
		}

		/// <summary>
		/// This stub always succeeds and never raises consumePurchaseFailedEvent, unlike OpenIAB,
		/// which raises that event when the store refuses the consume.
		/// </summary>
		public static void consumeProduct (Purchase purchase)
		{
			owned.RemoveAll(p => p.Sku == purchase.Sku);
			Raise(OpenIABEventManager.consumePurchaseSucceededEvent, purchase);
		}

		public static void queryInventory ()
		{
			if (!initialised || !serviceAvailable) Raise(OpenIABEventManager.queryInventoryFailedEvent, "billing service unavailable");
			else Raise(OpenIABEventManager.queryInventorySucceededEvent, new Inventory(owned));
		}

		/// <summary>Gives back what the store account has paid for.</summary>
		public static void restoreTransactions ()
		{
			if (!initialised || !serviceAvailable)
			{
				Raise(OpenIABEventManager.restoreFailedEvent, "billing service unavailable");
				return;
			}
			foreach (string sku in paidInStore.Where(s => !owned.Any(p => p.Sku == s))) owned.Add(new Purchase { Sku = sku });
			Raise(OpenIABEventManager.restoreSucceededEvent);
		}

		static void Raise (Action handler) { if (handler != null) handler(); }
		static void Raise<T> (Action<T> handler, T value) { if (handler != null) handler(value); }
	}
}

[AddComponentMenu("OpenIAB/Event Manager")]
public class OpenIABEventManager : MonoBehaviour
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<OnePF.Purchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<OnePF.Purchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
	public static Action restoreSucceededEvent;
	public static Action<string> restoreFailedEvent;
	public static Action<OnePF.Inventory> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
}
