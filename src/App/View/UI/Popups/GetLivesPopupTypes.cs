namespace Modules.App.View.UI.Popups
{
	/// <summary>
	/// Offers of the get lives popup.
	/// </summary>
	public enum GetLivesPopupTypes
	{
		Simple,
		UseVideoAd
	}
}
