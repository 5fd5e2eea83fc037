namespace Modules.App.Data.Purchases
{
	/// <summary>
	/// Whether a purchase is paid with coins (Internal) or through the store (External).
	/// </summary>
	public enum PurchaseTargetType
	{
		Internal,
		External
	}
}
