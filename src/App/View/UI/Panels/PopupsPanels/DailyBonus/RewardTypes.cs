namespace Modules.App.View.UI.Panels.PopupsPanels.DailyBonus
{
	/// <summary>
	/// Reward of a daily bonus calendar item, set in the Inspector.
	/// </summary>
	public enum RewardTypes
	{
	}
}
