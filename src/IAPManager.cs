/*
 * Routes the app's store calls to one store object, created on first use, and re-raises its
 * results as this class's events. InitializePurchasesManager must run before the other calls. It
 * records the verification flag, points the store's delegates at this class's events, gives the
 * store PurchaseCallback, then turns on its listeners. A successful purchase is either handed on
 * raw for verification or reported at once for the id of the last Buy.
 */
using System.Collections.Generic;
using Common.Tools.Singleton;
using UnityEngine;

/// <summary>
/// The app's one door to the store. It hands every call on to the device's store (Google Play's
/// IAPOSAndroid, or IAPOSEditor in the editor), and turns the store's purchase callback into
/// OnPurchaseVerification (server verification on) or OnProductPurchased.
/// </summary>
public class IAPManager : MonoGlobalSingleton<IAPManager>
{
    public System.Action<string, int, bool> OnProductPurchased;
    public System.Action<object[]> OnPurchaseVerification;
    public System.Action<object> OnLogged;

    public event System.Action OnProductLoaded;
    public event System.Action OnPurchaseFailed;
    public event System.Action OnPurchaseCancelled;

    private IIAPInterface _store;
    private bool _useVerification;
    private string _buyingProductId;

    public IIAPInterface Store
    {
        get { return _store ?? (_store = Application.isEditor ? (IIAPInterface) new IAPOSEditor() : new IAPOSAndroid()); }
    }

    public List<IAPProduct> Products
    {
        get { return Store.Products; }
    }

    public void InitializePurchasesManager(bool useVerification)
    {
        _useVerification = useVerification;
        // The lambdas read the events only when the store fires, so handlers added after
        // initialization are still reached.
        Store.OnProductLoaded = () => { if (OnProductLoaded != null) OnProductLoaded(); };
        Store.OnPurchaseFailed = () => { if (OnPurchaseFailed != null) OnPurchaseFailed(); };
        Store.OnPurchaseCancelled = () => { if (OnPurchaseCancelled != null) OnPurchaseCancelled(); };
        Store.Init(this, PurchaseCallback, useVerification);
        Store.ListnersOn();
    }

    public void CreateListOfProducts()
    {
        Store.CreateListOfProducts();
    }

    public void Buy(string productId)
    {
        // Only the latest id is kept: a second Buy before the store answers changes which id a
        // success is reported for.
        _buyingProductId = productId;
        Store.BuyProduct(productId);
    }

    public void PurchasedDone(string productId, int count, bool isTest)
    {
        if (OnProductPurchased != null)
            OnProductPurchased(productId, count, isTest);
    }

    private void PurchaseCallback(bool success, object[] data)
    {
        if (!success)
        {
            if (OnPurchaseFailed != null) OnPurchaseFailed();
            return;
        }

        if (_useVerification)
        {
            if (OnPurchaseVerification != null) OnPurchaseVerification(data);
            return;
        }

        // Without verification, a success counts as one unit and is never marked as a test.
        PurchasedDone(_buyingProductId, 1, false);
    }
}
