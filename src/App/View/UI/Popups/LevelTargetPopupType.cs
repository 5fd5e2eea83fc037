namespace Modules.App.View.UI.Popups
{
	/// <summary>
	/// When the level target popup is shown.
	/// </summary>
	public enum LevelTargetPopupType
	{
		PreLevel,
		AfterLevelWin,
		AfterLevelLose
	}
}
