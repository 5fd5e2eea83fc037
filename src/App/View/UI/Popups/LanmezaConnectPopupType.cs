namespace Modules.App.View.UI.Popups
{
	/// <summary>
	/// Content of the messaging-app connect popup.
	/// </summary>
	public enum LanmezaConnectPopupType
	{
		LanmezaLogin,
		NoLanmezaConnection,
		LanmezaConnectionFailed
	}
}
