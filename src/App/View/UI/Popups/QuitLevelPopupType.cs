namespace Modules.App.View.UI.Popups
{
	/// <summary>
	/// Whether quitting the level costs a life.
	/// </summary>
	public enum QuitLevelPopupType
	{
		LoseLife,
		DontLoseLife
	}
}
