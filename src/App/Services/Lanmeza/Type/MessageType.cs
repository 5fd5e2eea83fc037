namespace Modules.App.Services.Lanmeza.Type
{
	/// <summary>
	/// Kind of message sent through the messaging app.
	/// </summary>
	public enum MessageType
	{
		Invitation,
		Help,
		Reward,
		BragsBeatMe
	}
}
