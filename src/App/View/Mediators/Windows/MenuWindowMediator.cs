/*
 * Binds the start menu window. Each show puts a localized random tip in the hint panel, switches
 * to the loading-menu layout and resets the progress bar to zero. Both buttons play the click
 * sound and dispatch a connect signal, and Deactivation removes all three handlers.
 */
namespace Modules.App.View.Mediators.Windows
{
	using Modules.App.View.Mediators.Base;
	using Modules.App.View.UI.Windows;

	/// <summary>
	/// Menu mediator; guest play needs no connection check, the Lanmeza connect does.
	/// </summary>
	public class MenuWindowMediator : WindowViewMediator
	{
		private MenuWindow _menuWindow;

		public MenuWindowMediator()
		{
		}

		protected override void Activation()
		{
			_menuWindow = (MenuWindow)_view;

			_menuWindow.Showing += MenuWindow_Showing;
			_menuWindow.PlayGuestButtonClicked += MenuWindow_PlayGuestClicked;
			_menuWindow.ConnectButtonClicked += MenuWindow_ConnectClicked;
		}

		protected override void Deactivation()
		{
			_menuWindow.Showing -= MenuWindow_Showing;
			_menuWindow.PlayGuestButtonClicked -= MenuWindow_PlayGuestClicked;
			_menuWindow.ConnectButtonClicked -= MenuWindow_ConnectClicked;

			_menuWindow = null;
		}

		private void MenuWindow_Showing()
		{
			_menuWindow.SetHintPanelText(GetRandomTip());
			_menuWindow.SetWindowType(MenuWindowType.LoadingMenu);
			_menuWindow.SetProgressBarValue(0);
		}

		private void MenuWindow_PlayGuestClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			_appInject.ConnectAsGuestSignal.Dispatch();

		}

		private void MenuWindow_ConnectClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			_appInject.ConnectionService.CheckConnection(() =>
			{
				_appInject.ConnectToLanmezaSignal.Dispatch();
			}, () =>
			{
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		/// <summary>
		/// Asks the tips model for a random tip, passing true, and returns the localized text for
		/// the tip's key.
		/// </summary>
		private string GetRandomTip()
		{
			var tip = _appInject.TipsModel.GetRandomTip(true);
			return _appInject.LocalizationService.Get(tip.Key);
		}
	}
}
