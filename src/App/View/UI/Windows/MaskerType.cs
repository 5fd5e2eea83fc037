namespace Modules.App.View.UI.Windows
{
	/// <summary>
	/// How the in-game window masks the screen for a tutorial step.
	/// </summary>
	public enum MaskerType
	{
		Default,
		GameField,
		Highlight
	}
}
