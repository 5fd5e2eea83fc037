namespace Modules.App.View.UI.Panels.PopupsPanels.Tutorial
{
	/// <summary>
	/// Side of the highlighted target that the tutorial arrow stands on.
	/// </summary>
	public enum ArrowPositioningType
	{
		OnTheTop,
		OnTheBottom,
		OnTheLeft,
		OnTheRight
	}
}
