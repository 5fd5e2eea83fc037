/*
 * Confirms leaving the application: one button closes the popup and returns to play, the other
 * quits through Unity's Application.Quit. Sounds play on open, close and each button.
 */
using UnityEngine;

using Modules.App.View.UI.Popups;
using Modules.App.View.Mediators.Base;

namespace Modules.App.View.Mediators.Popups
{
	public class QuitGamePopupMediator : PopupViewMediator
	{
		#region Fields

		private QuitGamePopup _quitGamePopup;

		#endregion


		#region View lifecycle methods

		protected override void Activation()
		{
			// The explicit cast throws if the view is not a QuitGamePopup; the field is cleared in
			// Deactivation.
			_quitGamePopup = (QuitGamePopup)_view;

			_quitGamePopup.Showing += QuitGamePopup_Showing;
			_quitGamePopup.Hiding += QuitGamePopup_Hiding;
			_quitGamePopup.PlayOnButtonClicked += QuitGamePopup_PlayOnClicked;
			_quitGamePopup.QuitGameButtonClicked += QuitGamePopup_QuitGameClicked;
		}

		protected override void Deactivation()
		{
			_quitGamePopup.Showing -= QuitGamePopup_Showing;
			_quitGamePopup.Hiding -= QuitGamePopup_Hiding;
			_quitGamePopup.PlayOnButtonClicked -= QuitGamePopup_PlayOnClicked;
			_quitGamePopup.QuitGameButtonClicked -= QuitGamePopup_QuitGameClicked;

			_quitGamePopup = null;
		}

		#endregion


		#region Event handlers

		private void QuitGamePopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();
		}

		private void QuitGamePopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void QuitGamePopup_PlayOnClicked()
		{
			_appInject.SoundService.PlayCloseClickSfx();
			// Hiding triggers the Hiding handler, so the close sound follows the close-click
			// sound.
			_appInject.UIService.Hide(_quitGamePopup);
		}

		private void QuitGamePopup_QuitGameClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			// Application.Quit is ignored when running inside the Unity editor, so this only ends
			// standalone or device builds.
			Application.Quit();
		}

		#endregion
	}
}
