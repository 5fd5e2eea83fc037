namespace Modules.App.View.UI.Panels.PopupsPanels.PurchaseSuccess
{
	/// <summary>
	/// Item of the purchase success popup, set in the Inspector.
	/// </summary>
	public enum PurchaseItemTypes
	{
	}
}
