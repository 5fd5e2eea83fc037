/*
 * Implements IIAPInterface with no store connection. Init stores the manager, purchase callback
 * and verification flag, then fires OnInited; CreateListOfProducts fills a fixed five-item coin
 * list and fires OnProductLoaded; BuyProduct only logs the request. Log reads the manager, so Init
 * has to run before logging is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class IAPOSEditor : IIAPInterface
{
    IAPManager _iapManager;
    List<IAPProduct>    _products;
    System.Action<bool, object[]> _callback;

    bool _useVerification;

    public System.Action OnInited { get; set; }

    //product loaded
    public System.Action OnProductLoaded { get; set; }

    //failed to purchase
    public System.Action OnPurchaseFailed { get; set; }

    //canceled purchase
    public System.Action OnPurchaseCancelled { get; set; }

    /// <summary>
    /// Creates an empty list on first read, so callers get an empty list rather than null before
    /// the catalog is built.
    /// </summary>
    public List<IAPProduct> Products
    {
        get {
            if (_products == null) {
                _products = new List<IAPProduct>();
            }
            return _products;
        }
    }

    public System.Action<bool, object[]> PurchaseCallback { get { return this._callback; } }

    public bool UseVerification { get { return _useVerification; } }

    /// <summary>
    /// Fields are set before OnInited fires, so a handler can already use them; the handler has to
    /// be assigned before Init to be called.
    /// </summary>
    public void Init (IAPManager manager, System.Action<bool, object[]> callback, bool useVerification) {
        _iapManager = manager;
        _callback = callback;
        _useVerification = useVerification;

        if (OnInited != null) {
            OnInited();
        }
    }

    /// <summary>
    /// Listener hooks have no work to do here.
    /// </summary>
    public void ListnersOn () {

    }

    public void ListnersOff () {
       
    }

    public void CreateListOfProducts ()
    {
        // Replaces the list on each call, so repeated calls do not duplicate entries.
        _products = new List<IAPProduct>();

        //Add in list all products
        _products.Add (new IAPProduct("com.cylavik.viberheroes.product.1", "10 coins",  "Pack: 10 coins",  "0.99", "$"));
        // Arguments are id, title, description, price and currency symbol.
        _products.Add (new IAPProduct("com.cylavik.viberheroes.product.2", "55 coins",  "Pack: 55 coins",  "4.99", "$"));
        _products.Add (new IAPProduct("com.cylavik.viberheroes.product.3", "115 coins", "Pack: 115 coins", "9.99", "$"));
        _products.Add (new IAPProduct("com.cylavik.viberheroes.product.4", "260 coins", "Pack: 260 coins", "20.99", "$"));
        _products.Add (new IAPProduct("com.cylavik.viberheroes.product.5", "510 coins", "Pack: 510 coins", "39.99", "$"));

        if (OnProductLoaded != null) {
            OnProductLoaded ();
        }
    }

    public void BuyProduct (string identifier)
    {
        //Required to buy a product by productIdentifier 
        Log("send to server developer buy: " + identifier);
    }

    public bool IsDebug { get; set; }
    /// <summary>
    /// Writes only when IsDebug is set, then forwards the value to the manager's OnLogged handler
    /// if one is attached.
    /// </summary>
    public void Log (System.Object val) {
        if (IsDebug) {
            Debug.Log (GetType () + " iap log: " + val);
            if (_iapManager.OnLogged != null) {
                _iapManager.OnLogged (val);
            }
        }
    }
}
