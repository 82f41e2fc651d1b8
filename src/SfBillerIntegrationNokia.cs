using System;
using System.Collections.Generic;

using UnityEngine;

using SfLibBillerIntegration = SfLibBillerManager.SfLibBillerIntegration;
using RequireComponent = UnityEngine.RequireComponent;

#if NOKIAX
public class SfBillerIntegrationNokia : SfLibBillerIntegration
{
    private enum enNokiaBillerStates
    {
        LIMBO,
        INITIALIZING_FOR_PURCHASE,
        INITIALIZING_FOR_RESTORE,
        INITIALIZED,
        QUERYING_INVENTORY,
        QUERYING_INVENTORY_FOR_RESTORE,
        PURCHASING,
        RESTORING,
        CONSUMING
    }

    private enNokiaBillerStates _integrationState;
    private bool _billerInitialized;

    private static string _lastPurchaseAttemptID = null;

    private bool _lastConsumeFailed = false;

    private List<String> _ownedSkus;

    public override bool DoInitialise()
    {
        Debug.Log("NokiaX hooking");
        OpenIABEventManager.billingSupportedEvent += OnBillerSupported;
        OpenIABEventManager.billingNotSupportedEvent += OnBillerNotSupported;
        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseCompleteEvent;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
        OpenIABEventManager.restoreFailedEvent += OnRestoreFailedEvent;
        OpenIABEventManager.restoreSucceededEvent += OnTransactionsRestoredEvent;
        OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailedEvent;
        OnBillerReadyEvent();
        return true;
    }

    public override bool DoInitiatePurchase(SfPurchase item)
    {
        return this.DoInitiatePurchase(item._id);
    }

    public override bool DoInitiatePurchase(string purchaseId)
    {
        bool result;
        switch (_integrationState)
        {
            case enNokiaBillerStates.LIMBO:
                {
                    _lastPurchaseAttemptID = purchaseId;
                    _integrationState = enNokiaBillerStates.INITIALIZING_FOR_PURCHASE;
                    InitOpenIAB();
                    result = true;
                    break;
                }
            case enNokiaBillerStates.INITIALIZED:
                {
                    _lastPurchaseAttemptID = purchaseId;
                    _integrationState = enNokiaBillerStates.PURCHASING;
                    OnePF.OpenIAB.purchaseProduct(purchaseId);
                    result = true;
                    break;
                }
            default:
                {
                    result = false;
                    break;
                }
        }

        Debug.Log("NokiaX - Initiate purchase:" + result);
        return result;
    }

    public override string GetPurchasePrice(string purchaseId)
    {
        return string.Empty;
    }

    public override string GetPurchaseTitle(string purchaseId)
    {
        return string.Empty;
    }

    public override int GetPurchaseCount(SfPurchase item)
    {
        return this.GetPurchaseCount(item._id);
    }

    public override int GetPurchaseCount(string purchaseId)
    {
        int count = 0;
        if (_ownedSkus != null)
        {
            foreach (string sku in _ownedSkus)
            {
                if (sku.Equals(purchaseId))
                {
                    count = 1;
                }
            }
        }

        return count;
    }

    public override bool DoRestoreTransactions()
    {
        bool result;
        switch (_integrationState)
        {
            case enNokiaBillerStates.LIMBO:
                {
                    _integrationState = enNokiaBillerStates.INITIALIZING_FOR_RESTORE;
                    InitOpenIAB();
                    result = true;
                    break;
                }
            case enNokiaBillerStates.INITIALIZED:
                {
                    _integrationState = enNokiaBillerStates.RESTORING;
                    OnePF.OpenIAB.restoreTransactions();
                    result = true;
                    break;
                }
            default:
                {
                    result = false;
                    break;
                }
        }
        return result;
    }

    void OnBillerReadyEvent()
    {
        this.OnBillerReady(enSfBillerResult.SUCCESS);
    }

    void OnBillerFailedEvent()
    {
        this.OnBillerReady(enSfBillerResult.CRITICAL_ERROR);
    }

    void OnPurchaseCompleteEvent(OnePF.Purchase item)
    {
        Debug.Log("NokiaX - Purchase success");
        this.OnPurchaseComplete(item.Sku, string.Empty);
        SfPurchase purchase = SfLibBillerManager._purchases.Find(p => p._id.Equals(item.Sku));
        if (purchase._consumable)
        {
            _integrationState = enNokiaBillerStates.CONSUMING;
            OnePF.OpenIAB.consumeProduct(item);
        }
        else
        {
            _integrationState = enNokiaBillerStates.QUERYING_INVENTORY;
            OnePF.OpenIAB.queryInventory();
        }
    }

    void OnPurchaseFailedEvent(string error)
    {
        Debug.Log("NokiaX - Purchase failed:" + error);
        this.OnPurchaseFailed(_lastPurchaseAttemptID);
        _integrationState = enNokiaBillerStates.QUERYING_INVENTORY;
        OnePF.OpenIAB.queryInventory();
    }

    void OnConsumePurchaseSucceededEvent(OnePF.Purchase item)
    {
        Debug.Log("NokiaX - Consume succeeded");
        _integrationState = enNokiaBillerStates.QUERYING_INVENTORY;
        OnePF.OpenIAB.queryInventory();
    }

    void OnConsumePurchaseFailedEvent(string error)
    {
        Debug.Log("NokiaX - Consume failed: " + error);
        _lastConsumeFailed = true;
        _integrationState = enNokiaBillerStates.QUERYING_INVENTORY;
        OnePF.OpenIAB.queryInventory();
    }

    void OnTransactionsRestoredEvent()
    {
        _integrationState = enNokiaBillerStates.QUERYING_INVENTORY_FOR_RESTORE;
        OnePF.OpenIAB.queryInventory();
    }

    void OnRestoreFailedEvent(string error)
    {
        _integrationState = enNokiaBillerStates.QUERYING_INVENTORY;
        OnePF.OpenIAB.queryInventory();
        this.OnTransactionsRestored(false);
    }

    void InitOpenIAB()
    {
        string publicKey = "key";
        Dictionary<string, string> storeKeyMap = new Dictionary<string, string>();
        storeKeyMap.Add(OnePF.OpenIAB_Android.STORE_NOKIA, publicKey);

        OnePF.OpenIAB.init(storeKeyMap);
        Debug.Log("NokiaX - Init open iab");
    }

    void OnQueryInventorySucceededEvent(OnePF.Inventory inventory)
    {
        _ownedSkus = inventory.GetAllOwnedSkus();
        switch (_integrationState)
        {
            case enNokiaBillerStates.QUERYING_INVENTORY:
                break;
            case enNokiaBillerStates.QUERYING_INVENTORY_FOR_RESTORE:
                this.OnTransactionsRestored(true);
                break;
        }

        if (_lastConsumeFailed)
        {
            _lastConsumeFailed = false;
            _integrationState = enNokiaBillerStates.INITIALIZED;
        }
        else
        {
            bool consuming = false;
            List<OnePF.Purchase> purchases = inventory.GetAllPurchases();
            for (var index = 0; index < purchases.Count && !consuming; index++)
            {
                SfPurchase purchase = SfLibBillerManager._purchases.Find(p => p._id.Equals(purchases[index].Sku));

                if (purchase != null && purchase._consumable)
                {
                    consuming = true;
                    _integrationState = enNokiaBillerStates.CONSUMING;
                    OnePF.OpenIAB.consumeProduct(purchases[index]);
                }
            }
            if (!consuming)
            {
                _integrationState = enNokiaBillerStates.INITIALIZED;
            }
        }

        Debug.Log("NokiaX - Query succceded");
    }

    void OnQueryInventoryFailedEvent(string error)
    {
        switch (_integrationState)
        {
            case enNokiaBillerStates.QUERYING_INVENTORY:
                _integrationState = enNokiaBillerStates.INITIALIZED;
                break;
            case enNokiaBillerStates.QUERYING_INVENTORY_FOR_RESTORE:
                this.OnTransactionsRestored(true);
                _integrationState = enNokiaBillerStates.INITIALIZED;
                break;
        }
        Debug.Log("NokiaX - Query failed:" + error);
    }

    void OnBillerSupported()
    {
        switch(_integrationState)
        {
            case enNokiaBillerStates.INITIALIZING_FOR_PURCHASE:
                _integrationState = enNokiaBillerStates.PURCHASING;
                OnePF.OpenIAB.purchaseProduct(_lastPurchaseAttemptID);
                break;
            case enNokiaBillerStates.INITIALIZING_FOR_RESTORE:
                _integrationState = enNokiaBillerStates.RESTORING;
                OnePF.OpenIAB.restoreTransactions();
                break;
        }
       
        Debug.Log("NokiaX - biller supported");
    }

    void OnBillerNotSupported(string error)
    {
        _integrationState = enNokiaBillerStates.LIMBO;
        this.OnPurchaseFailed(_lastPurchaseAttemptID);
        Debug.Log("NokiaX - biller not supported");
    }


}

[RequireComponent(typeof(OpenIABEventManager))]
public class SfNokiaBillerConfig : MonoBehaviour
{
    private SfBillerIntegrationNokia _biller;

    public SfBillerIntegrationNokia Initialize()
    {
        MapSKU(SfLibBillerManager._purchases);
        _biller = new SfBillerIntegrationNokia();
        return _biller;
    }

    private void MapSKU(List<SfPurchase> items)
    {
        foreach (SfPurchase p in items)
        {
            if (p._nokiaAppStore._override)
            {
                OnePF.OpenIAB.mapSku(p._id, OnePF.OpenIAB_Android.STORE_NOKIA, p._nokiaAppStore._id);
            }
        }
    }
}
#endif
