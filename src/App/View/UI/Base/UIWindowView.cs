/*
 * A window-type screen view that adds nothing beyond UIScreenView's show and hide events.
 */
namespace Modules.App.View.UI.Base
{
	public class UIWindowView : UIScreenView
	{
	}
}
