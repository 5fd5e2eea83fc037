namespace Modules.App.View.UI.Windows
{
	/// <summary>
	/// Content of the menu window.
	/// </summary>
	public enum MenuWindowType
	{
		LoadingMenu,
		ConnectionMenu
	}
}
