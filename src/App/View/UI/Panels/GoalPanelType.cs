namespace Modules.App.View.UI.Panels
{
	/// <summary>
	/// Kind of goal a goal panel shows.
	/// </summary>
	public enum GoalPanelType
	{
		None,
		ElementsGoal,
		ScoreGoal
	}
}
