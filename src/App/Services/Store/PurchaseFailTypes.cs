namespace Modules.App.Services.Store
{
	/// <summary>
	/// Why a purchase failed.
	/// </summary>
	public enum PurchaseFailTypes
	{
		NotEnoughCoins,
		PurchaseCancelled,
		ServerFailed
	}
}
