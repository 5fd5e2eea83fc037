namespace Modules.App.Data.Messages
{
	/// <summary>
	/// Action of an inbox message.
	/// </summary>
	public enum MessageActionType
	{
	}
}
