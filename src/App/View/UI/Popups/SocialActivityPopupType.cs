namespace Modules.App.View.UI.Popups
{
	/// <summary>
	/// Tab of the social activity popup.
	/// </summary>
	public enum SocialActivityPopupType
	{
		GiftPopup,
		InvitePopup
	}
}
