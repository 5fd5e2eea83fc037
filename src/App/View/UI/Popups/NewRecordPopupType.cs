namespace Modules.App.View.UI.Popups
{
	/// <summary>
	/// Content of the new record popup.
	/// </summary>
	public enum NewRecordPopupType
	{
		MultiBeat
	}
}
