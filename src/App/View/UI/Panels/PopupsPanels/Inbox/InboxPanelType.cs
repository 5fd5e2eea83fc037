namespace Modules.App.View.UI.Panels.PopupsPanels.Inbox
{
	/// <summary>
	/// Content of the inbox popup.
	/// </summary>
	public enum InboxPanelType
	{
		MessagesPanel,
		NoMessagesPanel,
		NoConnectionPanel
	}
}
