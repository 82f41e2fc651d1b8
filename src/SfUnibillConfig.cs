/*
 * Writes the purchase catalogue as a JSON inventory for the Unibill library and then returns a new
 * Unibill biller integration. Initialize turns each SfPurchase in SfLibBillerManager._purchases
 * into a dictionary via PurchaseToDict. It wraps those entries with store-wide settings from this
 * component's inspector fields and the Sparrow singleton's Android store. It then encodes the tree
 * with MiniJSON and saves it as unibillInventory.json.txt under Application.persistentDataPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using UnityEngine;
using Unibill;
using Unibill.Impl;

using Application = UnityEngine.Application;

public class SfUnibillConfig : MonoBehaviour
{
    private Sparrow _sparrow;
    public bool _useWP8MockingFramework;
    public bool _useW8MockingFramework;

    public string _IOS_SKU = "1";
    public string _GooglePlayPublicKey = "[Your Key]";
    public bool _useAmazonSandbox = true;

    private SfBillerIntegrationUnibill _biller;

    public SfBillerIntegrationUnibill Initialize()
    {
        // The inventory file is written before the integration object exists, so it is already on
        // disk by the time that integration can be initialised.
        BuildJsonFile(SfLibBillerManager._purchases);
        _biller = new SfBillerIntegrationUnibill();
        return _biller;
    }

    private void BuildJsonFile(List<SfPurchase> items)
    {
        _sparrow = Sparrow.GetInstance();

        string androidStore;
        // Any Android store other than GooglePlay, NokiaStore included, is written as
        // AmazonAppstore.
        if (_sparrow.androidStore == Sparrow.AndroidStore.GooglePlay)
        {
            androidStore = "GooglePlay";
        }
        else
        {
            androidStore = "AmazonAppstore";
        }

        Dictionary<String, object> json = new Dictionary<string, object>();
        Dictionary<String, object> purchasableItems = new Dictionary<string, object>();
        Dictionary<String, object> currencies = new Dictionary<string, object>();

        json.Add("iOSSKU", _IOS_SKU);
        json.Add("androidBillingPlatform", androidStore);
        json.Add("GooglePlayPublicKey", _GooglePlayPublicKey);
        json.Add("useAmazonSandbox", _useAmazonSandbox ? true : false);
        
        json.Add("UseWP8MockingFramework", _useWP8MockingFramework ? true : false); 
        json.Add("useHostedConfig", false);
        json.Add("hostedConfigUrl", null);

        json.Add("UseWin8_1Sandbox", _useW8MockingFramework ? true : false); 
        json.Add("samsungAppsMode", "PRODUCTION");
        json.Add("samsungAppsItemGroupId", "");

        // Item ids become keys, so Dictionary.Add throws ArgumentException if two purchases share
        // an id; an empty list yields an empty purchasableItems object.
        foreach (SfPurchase item in items)
        {
            purchasableItems.Add(item._id, PurchaseToDict(item));
        }

        json.Add("purchasableItems", purchasableItems);
        // No currencies are ever defined, so an empty object is written.
        json.Add("currencies", currencies);

        string strOut = MiniJSON.jsonEncode(json);
        // Each call overwrites the previous file, and Encoding.UTF8.GetBytes writes the text
        // without a byte-order mark.
        File.WriteAllBytes(Application.persistentDataPath + "/unibillInventory.json.txt", Encoding.UTF8.GetBytes(strOut));
    }

    /// <summary>
    /// Builds one catalogue entry: the id, a Consumable or NonConsumable type, the GameObject name
    /// used as both name and description, and a platforms map. Every platform key is always
    /// present, holding its store id only when that store's _override is set and staying empty
    /// otherwise. For example, a consumable "coins100" on GameObject "Coins" with only the Google
    /// Play override set gets GooglePlay id, price and locale entries and empty maps for every
    /// other store.
    /// </summary>
    private Dictionary<String, object> PurchaseToDict(SfPurchase item)
    {
        Dictionary<String, object> result = new Dictionary<string, object>();
        Dictionary<String, object> platforms = new Dictionary<string, object>();
        Dictionary<String, object> gp = new Dictionary<string, object>();
        Dictionary<String, object> amz = new Dictionary<string, object>();
        Dictionary<String, object> ss = new Dictionary<string, object>();
        Dictionary<String, object> ap = new Dictionary<string, object>();
        Dictionary<String, object> mp = new Dictionary<string, object>();
        Dictionary<String, object> wp = new Dictionary<string, object>();
        Dictionary<String, object> ws = new Dictionary<string, object>();
        Dictionary<String, object> ue = new Dictionary<string, object>();

        result.Add("@id", item._id);
        result.Add("@purchaseType", item._consumable ? "Consumable" : "NonConsumable");
        result.Add("name", item.gameObject.name);
        result.Add("description", item.gameObject.name);

        if (item._googlePlay._override)
        {
            gp.Add("GooglePlay.Id", item._googlePlay._id);
            gp.Add("priceInLocalCurrency", "1");
            gp.Add("defaultLocale", "en_US");
        }
        platforms.Add("GooglePlay", gp);

        if (item._amazonAppStore._override)
        {
            amz.Add("AmazonAppstore.Id", item._amazonAppStore._id);
        }
        platforms.Add("AmazonAppstore", amz);

        // We'll never use Samsung.
        platforms.Add("SamsungApps", ss);

        if (item._appleAppStore._override)
        {
            ap.Add("AppleAppStore.Id", item._appleAppStore._id);
            ap.Add("appleAppStorePriceTier", "1");
            ap.Add("screenshotPath", "");
        }
        platforms.Add("AppleAppStore", ap);

        if (item._macAppStore._override)
        {
            mp.Add("MacAppStore.Id", item._macAppStore._id);
        }
        platforms.Add("MacAppStore", mp);

        if (item._windowsPhone8AppStore._override)
        {
            wp.Add("WindowPhone8.Id", item._windowsPhone8AppStore._id);
        }
        platforms.Add("WindowsPhone8", wp);

        if (item._windowsAppStore._override)
        {
            ws.Add("Windows8_1", item._windowsAppStore._id);
        }
        platforms.Add("Windows8_1", ws);

        // No UnityEditor for now.
        platforms.Add("UnityEditor", ue);


        result.Add("platforms", platforms);

        return result;
    }
};
