// Stand-in for the Prime31 Google In-App Billing plug-in: the store's product details (GoogleSkuInfo).
public class GoogleSkuInfo
{
    public string title { get; set; }
    public string price { get; set; }
    public string description { get; set; }
    public string productId { get; set; }
    public string priceCurrencyCode { get; set; }
}
