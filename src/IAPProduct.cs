/*
 * Product record whose fields are set only by its constructors, built from a Google SKU object or
 * from explicit strings. In both cases formattedPrice is a copy of price rather than a separately
 * formatted string.
 */
using UnityEngine;

public class IAPProduct {
    public IAPProduct(GoogleSkuInfo prod){
        productId = prod.productId;
        title = prod.title;
        price = prod.price;
        formattedPrice = prod.price;
        description = prod.description;
        // The currency comes from the SKU's currency code here, whereas the string constructor
        // takes whatever the caller passes, such as "$".
        currencyCode = prod.priceCurrencyCode;
    }

    public IAPProduct(string mproductId, string mname, string mdescription, string mprice, string mcurrencyCode){
        productId = mproductId;
        title = mname;
        description = mdescription;
        price = mprice;
        formattedPrice = mprice;
        currencyCode = mcurrencyCode;
    }

    public string productId { get; private set; }
    public string title { get; private set; }
    public string price { get; private set; }
    public string formattedPrice { get; private set; }
    public string description { get; private set; }
    public string currencyCode { get; private set; }

    /// <summary>
    /// Produces a one-line description for logs, leaving out formattedPrice because it equals
    /// price.
    /// </summary>
    public override string ToString ()
    {
        return string.Format ("[IAPProduct[: productId: {0}, title: {1}, price: {2}, description: {3}, priceCurrencyCode: {4}]", productId, title, price, description, currencyCode);
    }
}
