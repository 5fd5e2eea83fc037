// Stand-in for the Prime31 Google In-App Billing plug-in: the device's Google Play billing. Its catalogue is the store
// console's product list (GooglePlayProducts.tsv). Every purchase is answered unpaid (the payment did not go through);
// only a test's own call of GoogleIABManager.PurchaseSucceeded makes one paid.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The store's product details.
public class GoogleSkuInfo
{
    public string title { get; set; }
    public string price { get; set; }
    public string description { get; set; }
    public string productId { get; set; }
    public string priceCurrencyCode { get; set; }
}

// A paid purchase: the purchase's signed data and its signature.
public class GooglePurchase
{
    public string productId { get; set; }
    public string originalJson { get; set; }
    public string signature { get; set; }
}

// The billing service. Its answers come on a later frame, through GoogleIABManager's events.
public static class GoogleIAB
{
    // Google Play billing's response code for an error during the purchase.
    const int BillingResponseError = 6;

    static GoogleIABManager _manager;
    internal static readonly List<GooglePurchase> Owned = new List<GooglePurchase>();

    public static void init(string publicKey)
    {
        if (_manager == null)
        {
            // A fresh player (Runtime.Reset destroyed the manager): the listeners of the player before are gone.
            GoogleIABManager.Restart();
            var holder = new GameObject("GoogleIABManager");
            UnityEngine.Object.DontDestroyOnLoad(holder);
            _manager = holder.AddComponent<GoogleIABManager>();
        }
    }

    public static void queryInventory(string[] skus)
    {
        var found = new List<GoogleSkuInfo>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GooglePlayProducts.tsv")))
        {
            string[] cells = line.Split('\t');
            if (Array.IndexOf(skus, cells[0]) >= 0)
                found.Add(new GoogleSkuInfo { productId = cells[0], title = cells[1], description = cells[2], price = cells[3], priceCurrencyCode = cells[4] });
        }
        var owned = new List<GooglePurchase>(Owned);
        _manager.Answer(() => GoogleIABManager.QueryInventorySucceeded(owned, found));
    }

    public static void purchaseProduct(string sku)
    {
        _manager.Answer(() => GoogleIABManager.PurchaseFailed("The payment did not go through", BillingResponseError));
    }

    public static void consumeProduct(string productId)
    {
        Owned.RemoveAll(purchase => purchase.productId == productId);
    }
}

// The plug-in's event manager: raises the billing's answers.
public class GoogleIABManager : MonoBehaviour
{
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;

    readonly List<Action> _answers = new List<Action>();

    internal static void Restart()
    {
        queryInventorySucceededEvent = null;
        purchaseSucceededEvent = null;
        purchaseFailedEvent = null;
    }

    internal void Answer(Action answer) { _answers.Add(answer); }

    void Update()
    {
        var answers = _answers.ToArray();
        _answers.Clear();
        foreach (var answer in answers) answer();
    }

    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
    }

    internal static void PurchaseFailed(string error, int response)
    {
        if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
    }

    /// <summary>A test's own call: the purchase is paid, owned until it is consumed.</summary>
    public static void PurchaseSucceeded(GooglePurchase purchase)
    {
        GoogleIAB.Owned.Add(purchase);
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
    }
}
