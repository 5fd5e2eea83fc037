/*
 * Backs the quit-level confirmation popup: sounds on open and close, "play on" hides the popup,
 * and the quit-level button plays a click. Handlers are attached in Activation and removed in
 * Deactivation.
 */
using Modules.App.View.UI.Popups;
using Modules.App.View.Mediators.Base;

namespace Modules.App.View.Mediators.Popups
{
	public class QuitLevelPopupMediator : PopupViewMediator
	{
		#region Fields

		private QuitLevelPopup _quitLevelPopup;

		#endregion


		#region View lifecycle methods

		protected override void Activation()
		{
			// The explicit cast throws if the view is not a QuitLevelPopup; handlers rely on this
			// field until Deactivation nulls it.
			_quitLevelPopup = (QuitLevelPopup)_view;

			_quitLevelPopup.Showing += QuitLevelPopup_Showing;
			_quitLevelPopup.Hiding += QuitLevelPopup_Hiding;
			_quitLevelPopup.PlayOnButtonClicked += QuitLevelPopup_PlayOnClicked;
			_quitLevelPopup.QuitLevelButtonClicked += QuitLevelPopup_QuitLevelClicked;
		}

		protected override void Deactivation()
		{
			_quitLevelPopup.Showing -= QuitLevelPopup_Showing;
			_quitLevelPopup.Hiding -= QuitLevelPopup_Hiding;
			_quitLevelPopup.PlayOnButtonClicked -= QuitLevelPopup_PlayOnClicked;
			_quitLevelPopup.QuitLevelButtonClicked -= QuitLevelPopup_QuitLevelClicked;

			_quitLevelPopup = null;
		}

		#endregion


		#region Event handlers

		private void QuitLevelPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();
		}

		private void QuitLevelPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void QuitLevelPopup_PlayOnClicked()
		{
			_appInject.SoundService.PlayCloseClickSfx();
			// Hiding the popup runs the Hiding handler, which plays the close sound.
			_appInject.UIService.Hide(_quitLevelPopup);
		}

		/// <summary>
		/// This handler only plays the click sound; it neither hides the popup nor changes the
		/// level.
		/// </summary>
		private void QuitLevelPopup_QuitLevelClicked()
		{
			_appInject.SoundService.PlayClickSfx();
		}

		#endregion
	}
}
