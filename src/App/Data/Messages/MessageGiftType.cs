namespace Modules.App.Data.Messages
{
	/// <summary>
	/// Gift carried by an inbox message.
	/// </summary>
	public enum MessageGiftType
	{
	}
}
