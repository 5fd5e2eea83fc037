/*
 * Binds the loading window. Activation casts the view and attaches a Showing handler whose body is
 * empty, and Deactivation detaches it and clears the reference.
 */
namespace Modules.App.View.Mediators.Windows
{
	using Modules.App.View.Mediators.Base;
	using Modules.App.View.UI.Windows;
	

	public class LoadingWindowMediator : WindowViewMediator
	{
		private LoadingWindow _loadingWindow;


		public LoadingWindowMediator()
		{
		}

		protected override void Activation()
		{
			_loadingWindow = (LoadingWindow)_view;

			_loadingWindow.Showing += LoadingInGameWindow_Showing;
		}

		protected override void Deactivation()
		{
			_loadingWindow.Showing -= LoadingInGameWindow_Showing;

			_loadingWindow = null;
		}

		private void LoadingInGameWindow_Showing()
		{
		}
	}
}
