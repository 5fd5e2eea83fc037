namespace Modules.App.View.UI.Popups
{
	/// <summary>
	/// Whether the reward popup only tells of a reward or also hands it over.
	/// </summary>
	public enum RewardPopupTypes
	{
		Notification,
		NotificationAndReceive
	}
}
