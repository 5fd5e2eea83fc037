using System.Collections.Generic;

/// <summary>
/// Store implementation for an Android device: Google Play billing through Prime31's GoogleIAB. Its answers come
/// later, through GoogleIABManager's events.
/// </summary>
public class IAPOSAndroid : IIAPInterface
{
    // The billing's response code for a purchase that the user backed out of.
    const int UserCancelledResponse = -1005;

    List<IAPProduct> _products = new List<IAPProduct>();
    System.Action<bool, object[]> _callback;

    public System.Action OnProductLoaded { get; set; }
    public System.Action OnPurchaseFailed { get; set; }
    public System.Action OnPurchaseCancelled { get; set; }

    public List<IAPProduct> Products { get { return _products; } }

    public void Init (IAPManager manager, System.Action<bool, object[]> callback, bool useVerification) {
        _callback = callback;
        GoogleIAB.init (IAPBaseSettings.AndrodPublicKey);
    }

    public void ListnersOn () {
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceeded;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
    }

    public void CreateListOfProducts ()
    {
        GoogleIAB.queryInventory (IAPBaseSettings.ProductsId.ToArray ());
    }

    public void BuyProduct (string identifier)
    {
        GoogleIAB.purchaseProduct (identifier);
    }

    void QueryInventorySucceeded (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        _products = new List<IAPProduct>();
        foreach (GoogleSkuInfo sku in skus) {
            _products.Add (new IAPProduct(sku));
        }

        if (OnProductLoaded != null) {
            OnProductLoaded ();
        }
    }

    // The purchase's data for ServerCommands.InApp: its signed data and its signature.
    void PurchaseSucceeded (GooglePurchase purchase)
    {
        _callback (true, new object[] { purchase.originalJson, purchase.signature });
    }

    void PurchaseFailed (string error, int response)
    {
        if (response == UserCancelledResponse) {
            if (OnPurchaseCancelled != null) {
                OnPurchaseCancelled ();
            }
        } else if (OnPurchaseFailed != null) {
            OnPurchaseFailed ();
        }
    }
}
