namespace Modules.App.View.UI.Panels
{
	/// <summary>
	/// Element shown in a goal panel item.
	/// </summary>
	public enum GoalElementType
	{
		None,
		RedElement,
		GreenElement,
		BlueElement,
		YellowElement,
		OrangeElement,
		PinkElement,
		FloorElement,
		BottomRowElement
	}
}
