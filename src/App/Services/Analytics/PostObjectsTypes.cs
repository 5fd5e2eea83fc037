namespace Modules.App.Services.Analytics
{
	/// <summary>
	/// Kind of post sent to a friend, reported to analytics.
	/// </summary>
	public enum PostObjectsTypes
	{
		Brag,
		Invite,
		Gift
	}
}
