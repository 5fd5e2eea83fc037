namespace Modules.App.View.UI.Panels.PopupsPanels.DailyBonus
{
	/// <summary>
	/// State of a daily bonus calendar day.
	/// </summary>
	public enum CalendarItemType
	{
		NotAvailable,
		Available,
		Done
	}
}
