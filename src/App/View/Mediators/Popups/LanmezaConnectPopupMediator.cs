/*
 * Fills a connection popup with a localized title, message and button text chosen by the popup's
 * type, and plays sounds for its show, hide and button events. Activation casts the base view and
 * subscribes the handlers. Deactivation unsubscribes the same four and drops the reference, so the
 * handlers only run between those two calls. Texts are set again on every show, so the type
 * assigned before showing decides what the user sees.
 */
using Modules.App.Services.Const;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
	public class LanmezaConnectPopupMediator : Base.PopupViewMediator
	{
		/// <summary>
		/// Typed view, set in Activation and cleared in Deactivation; it is null outside that
		/// window.
		/// </summary>
		private LanmezaConnectPopup _lanmezaConnectPopup;

		protected override void Activation()
		{
			_lanmezaConnectPopup = (LanmezaConnectPopup) _view;

			_lanmezaConnectPopup.Showing += LanmezaConnectPopup_Showing;
			_lanmezaConnectPopup.Hiding += LanmezaConnectPopup_Hiding;
			_lanmezaConnectPopup.CloseButtonClicked += LanmezaConnectPopup_CloseClicked;
			_lanmezaConnectPopup.ConnectButtonClicked += LanmezaConnectPopup_ConnectClicked;
		}

		protected override void Deactivation()
		{
			_lanmezaConnectPopup.Showing -= LanmezaConnectPopup_Showing;
			_lanmezaConnectPopup.Hiding -= LanmezaConnectPopup_Hiding;
			_lanmezaConnectPopup.CloseButtonClicked -= LanmezaConnectPopup_CloseClicked;
			_lanmezaConnectPopup.ConnectButtonClicked -= LanmezaConnectPopup_ConnectClicked;
			_lanmezaConnectPopup = null;
		}

		public void SetupLanmezaConnectPopup()
		{
			// Each of the three known types maps to its own title, message and button keys; any
			// other value leaves the popup's current texts as they are.
			switch (_lanmezaConnectPopup.LanmezaConnectPopupType)
			{
				case LanmezaConnectPopupType.NoLanmezaConnection:
					_lanmezaConnectPopup.SetTitle(_appInject.LocalizationService.Get(AppTexts.NoLanmezaConnection_Title));
					_lanmezaConnectPopup.SetMessage(_appInject.LocalizationService.Get(AppTexts.NoLanmezaConnection_Message));
					_lanmezaConnectPopup.SetConnectButtonText(_appInject.LocalizationService.Get(AppTexts.NoLanmezaConnection_Button));
					break;
				case LanmezaConnectPopupType.LanmezaConnectionFailed:
					_lanmezaConnectPopup.SetTitle(_appInject.LocalizationService.Get(AppTexts.LanmezaConnectionFailed_Title));
					_lanmezaConnectPopup.SetMessage(_appInject.LocalizationService.Get(AppTexts.LanmezaConnectionFailed_Message));
					_lanmezaConnectPopup.SetConnectButtonText(_appInject.LocalizationService.Get(AppTexts.LanmezaConnectionFailed_Button));
					break;
				case LanmezaConnectPopupType.LanmezaLogin:
					_lanmezaConnectPopup.SetTitle(_appInject.LocalizationService.Get(AppTexts.LanmezaLogin_Title));
					_lanmezaConnectPopup.SetMessage(_appInject.LocalizationService.Get(AppTexts.LanmezaLogin_Message));
					_lanmezaConnectPopup.SetConnectButtonText(_appInject.LocalizationService.Get(AppTexts.LanmezaLogin_Button));
					break;
			}
		}

		private void LanmezaConnectPopup_Showing()
		{
			// Texts are refreshed on every show rather than once at activation, then the open
			// sound plays.
			SetupLanmezaConnectPopup();

		    _appInject.SoundService.PlayOpenPopupSfx();
		}

		private void LanmezaConnectPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void LanmezaConnectPopup_CloseClicked()
		{
			// Plays the close-click sound, then asks the UI service to hide this popup.
			_appInject.SoundService.PlayCloseClickSfx();

			_appInject.UIService.Hide(_lanmezaConnectPopup);
		}

		private void LanmezaConnectPopup_ConnectClicked(LanmezaConnectPopupType type)
		{
			_appInject.SoundService.PlayClickSfx();
		}
	}
}
