/*
 * Adapts the Unibill library to the shared biller interface. Each request method forwards straight
 * to Unibiller, and each Unibiller event is passed to the matching base-class callback with the
 * item id. DoInitialise attaches all six handlers and then starts the library, so results reach
 * the base class only after it has run.
 */
using UnityEngine;
using Unibill.Impl;

using SfLibBillerIntegration = SfLibBillerManager.SfLibBillerIntegration;
using RequireComponent = UnityEngine.RequireComponent;

public class SfBillerIntegrationUnibill : SfLibBillerIntegration
{
    public override bool DoInitialise()
    {
        // Handlers are attached before Initialise so events raised once the library starts are not
        // missed; since += adds duplicates, running DoInitialise twice would relay every event
        // twice.
        Unibiller.onBillerReady += this.OnBillerReadyEvent;
        Unibiller.onPurchaseCancelled += this.OnPurchaseCancelledEvent;
        Unibiller.onPurchaseComplete += this.OnPurchaseCompleteEvent;
        Unibiller.onPurchaseFailed += this.OnPurchaseFailedEvent;
        Unibiller.onPurchaseRefunded += this.OnPurchaseRefundedEvent;
        Unibiller.onTransactionsRestored += this.OnTransactionsRestoredEvent;
        Unibiller.Initialise();

        return true;
    }

    public override bool DoInitiatePurchase(SfPurchase item)
    {
        // Both overloads pass the same empty second argument and differ only in where the id comes
        // from.
        Unibiller.initiatePurchase(item._id, "");
        return true;
    }

    public override bool DoInitiatePurchase(string purchaseId)
    {
        Unibiller.initiatePurchase(purchaseId, "");
        return true;
    }

    public override string GetPurchasePrice(string purchaseId)
    {
        return Unibiller.GetPurchasableItemById(purchaseId).localizedPriceString;
    }

    public override string GetPurchaseTitle(string purchaseId)
    {
        return Unibiller.GetPurchasableItemById(purchaseId).localizedTitle;
    }

    public override int GetPurchaseCount(SfPurchase item)
    {
        return Unibiller.GetPurchaseCount(item._id);
    }

    public override int GetPurchaseCount(string purchaseId)
    {
        return Unibiller.GetPurchaseCount(purchaseId);
    }

    public override bool DoRestoreTransactions()
    {
        Unibiller.restoreTransactions();
        return true;
    }

    public void OnBillerReadyEvent(UnibillState state)
    {
        // Only the three listed states produce a callback; any other state value leaves
        // OnBillerReady uncalled.
        switch (state)
        {
            case UnibillState.SUCCESS:
                this.OnBillerReady(enSfBillerResult.SUCCESS);
                break;
            case UnibillState.SUCCESS_WITH_ERRORS:
                this.OnBillerReady(enSfBillerResult.SUCCESS_WITH_ERRORS);
                break;
            case UnibillState.CRITICAL_ERROR:
                this.OnBillerReady(enSfBillerResult.CRITICAL_ERROR);
                break;
        }
    }

    public void OnPurchaseCancelledEvent(PurchasableItem item)
    {
        this.OnPurchaseCancelled(item.Id);
    }

    public void OnPurchaseCompleteEvent(PurchasableItem item)
    {
        Debug.Log("Unibill Complete");
        // Only completed purchases pass on a receipt; the cancelled, failed and refunded relays
        // send the id alone.
        this.OnPurchaseComplete(item.Id, item.receipt);
    }

    public void OnPurchaseFailedEvent(PurchasableItem item)
    {
        this.OnPurchaseFailed(item.Id);
    }

    public void OnPurchaseRefundedEvent(PurchasableItem item)
    {
        this.OnPurchaseRefunded(item.Id);
    }

    public void OnTransactionsRestoredEvent(bool success)
    {
        this.OnTransactionsRestored(success);
    }

};
