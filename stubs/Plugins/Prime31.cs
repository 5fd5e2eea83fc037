// Stand-in for the Prime31 Google In-App Billing plug-in: the store's product details (GoogleSkuInfo).
public class GoogleSkuInfo
{
    public string title { get; set; }
    public string price { get; set; }
    public string description { get; set; }
    public string productId { get; set; }
    public string priceCurrencyCode { get; set; }
}

// The billing service itself: nothing is bought here, so there is nothing to consume.
public static class GoogleIAB
{
    public static void consumeProduct(string productId)
    {
    }
}
