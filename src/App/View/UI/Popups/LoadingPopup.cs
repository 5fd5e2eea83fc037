/*
 * A loading popup that adds nothing to the base popup view and relies entirely on its behavior.
 */
using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Popups
{
	public class LoadingPopup : UIPopupView
	{
		public LoadingPopup() : base()
		{
		}
	}
}
