namespace Modules.App.View.UI.Popups
{
	/// <summary>
	/// Whether the shop still loads its products.
	/// </summary>
	public enum ShopPopupType
	{
		Loading,
		Ready
	}
}
