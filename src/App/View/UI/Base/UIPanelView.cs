/*
 * Clears hide-on-initialize before base setup, so base initialization leaves its visibility alone.
 */
namespace Modules.App.View.UI.Base
{
	public class UIPanelView : UIScreenView
	{
		protected override void Initialize()
		{
			_hideOnInitialize = false;
			base.Initialize();
		}
	}
}
