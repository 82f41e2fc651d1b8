// Stand-in for the Unibill billing plug-in: reads the inventory the game wrote; the store answers unpaid unless a test marked an item paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Unibill
{
	public static class MiniJSON
	{
		public static string jsonEncode (object json)
		{
			return JsonSerializer.Serialize(json);
		}
	}
}

namespace Unibill.Impl
{
	public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

	public class PurchasableItem
	{
		public string Id { get; internal set; }
		public string localizedTitle { get; internal set; }
		public string localizedPriceString { get; internal set; }
		public string receipt { get; internal set; }
		internal bool consumable;
	}

	public static class Unibiller
	{
		public static event Action<UnibillState> onBillerReady;
		public static event Action<PurchasableItem> onPurchaseCancelled;
		public static event Action<PurchasableItem> onPurchaseComplete;
		public static event Action<PurchasableItem> onPurchaseFailed;
		public static event Action<PurchasableItem> onPurchaseRefunded;
		public static event Action<bool> onTransactionsRestored;

		static Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
		/// <summary>
		/// Counts live only in this static dictionary, so they start at zero on every run, unlike
		/// Unibill, which keeps its purchase records across sessions.
		/// </summary>
		static readonly Dictionary<string, int> counts = new Dictionary<string, int>();
		static readonly HashSet<string> paidInStore = new HashSet<string>();

		/// <summary>For tests only: the store account has paid for the item, or not (then what was bought is refunded).</summary>
		public static void SetPaidInStore (string id, bool paid)
		{
			if (paid)
			{
				paidInStore.Add(id);
				return;
			}
			paidInStore.Remove(id);
			if (GetPurchaseCount(id) > 0)
			{
				counts[id] = 0;
				if (onPurchaseRefunded != null && items.ContainsKey(id)) onPurchaseRefunded(items[id]);
			}
		}

		/// <summary>Reads unibillInventory.json.txt from persistentDataPath; CRITICAL_ERROR without it.</summary>
		public static void Initialise ()
		{
			string path = Path.Combine(Application.persistentDataPath, "unibillInventory.json.txt");
			UnibillState state = UnibillState.CRITICAL_ERROR;
			items = new Dictionary<string, PurchasableItem>();
			if (File.Exists(path))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
				{
					foreach (JsonProperty p in doc.RootElement.GetProperty("purchasableItems").EnumerateObject())
					{
						JsonElement gp = p.Value.GetProperty("platforms").GetProperty("GooglePlay");
						JsonElement price;
						items[p.Name] = new PurchasableItem {
							Id = p.Name,
							localizedTitle = p.Value.GetProperty("name").GetString(),
							localizedPriceString = gp.TryGetProperty("priceInLocalCurrency", out price) ? price.GetString() : string.Empty,
							consumable = p.Value.GetProperty("@purchaseType").GetString() == "Consumable"
						};
					}
				}
				state = UnibillState.SUCCESS;
			}
			Debug.Log("Unibill: " + state + ", " + items.Count + " items");
			if (onBillerReady != null) onBillerReady(state);
		}

		public static PurchasableItem GetPurchasableItemById (string id)
		{
			PurchasableItem item;
			return items.TryGetValue(id, out item) ? item : null;
		}

		public static int GetPurchaseCount (string id)
		{
			int count;
			return counts.TryGetValue(id, out count) ? count : 0;
		}

		public static void initiatePurchase (string id, string developerPayload)
		{
			PurchasableItem item = GetPurchasableItemById(id);
			if (item == null)
			{
				Debug.Log("Unibill: unknown item " + id);
				return;
			}
			if (!paidInStore.Contains(id))
			{
				Debug.Log("Unibill: the store answered unpaid for " + id);
				if (onPurchaseFailed != null) onPurchaseFailed(item);
				return;
			}
			counts[id] = item.consumable ? GetPurchaseCount(id) + 1 : 1;
			item.receipt = "receipt:" + id;
			if (onPurchaseComplete != null) onPurchaseComplete(item);
		}

		/// <summary>Restores the items the store account has paid for.</summary>
		public static void restoreTransactions ()
		{
			Debug.Log("Unibill: asking the store to restore transactions");
			foreach (string id in paidInStore.Where(i => items.ContainsKey(i) && !items[i].consumable)) counts[id] = 1;
			// This stub always reports success, unlike Unibill, which passes false when the
			// store's restore fails.
			if (onTransactionsRestored != null) onTransactionsRestored(true);
		}
	}
}
