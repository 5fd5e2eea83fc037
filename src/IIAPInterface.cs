using System.Collections.Generic;

/// <summary>
/// A store behind IAPManager: it loads the products and buys them, and reports a purchase through
/// the callback that Init gives it.
/// </summary>
public interface IIAPInterface
{
    System.Action OnProductLoaded { get; set; }
    System.Action OnPurchaseFailed { get; set; }
    System.Action OnPurchaseCancelled { get; set; }
    List<IAPProduct> Products { get; }

    void Init(IAPManager manager, System.Action<bool, object[]> callback, bool useVerification);
    void ListnersOn();
    void CreateListOfProducts();
    void BuyProduct(string identifier);
}
