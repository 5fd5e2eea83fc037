using System.Collections.Generic;

/// <summary>
/// What the store needs before IAPManager starts it: the Google Play key and the product ids.
/// </summary>
public static class IAPBaseSettings
{
    public static string AndrodPublicKey;
    public static List<string> ProductsId = new List<string>();
}
