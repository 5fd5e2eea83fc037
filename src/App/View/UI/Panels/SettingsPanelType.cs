namespace Modules.App.View.UI.Panels
{
	/// <summary>
	/// Where a settings panel is shown.
	/// </summary>
	public enum SettingsPanelType
	{
		LobbySettings,
		InGameSettings
	}
}
