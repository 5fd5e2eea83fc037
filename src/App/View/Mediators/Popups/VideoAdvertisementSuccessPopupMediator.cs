/*
 * Plays sounds for a popup shown after a successful video ad, and hides it when close is clicked.
 * Handlers are subscribed to the cast view in Activation and removed in Deactivation, which then
 * clears the reference, so no handler runs outside that window.
 */
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
	public class VideoAdvertisementSuccessPopupMediator : Base.PopupViewMediator
	{
		/// <summary>
		/// Typed view, valid only between Activation and Deactivation.
		/// </summary>
		private VideoAdvertisementSuccessPopup _videoAdvertisementSuccessPopup;

		protected override void Activation()
		{
			_videoAdvertisementSuccessPopup = (VideoAdvertisementSuccessPopup) _view;

			_videoAdvertisementSuccessPopup.Showing += VideoAdvertisementSuccessPopup_Showing;
			_videoAdvertisementSuccessPopup.Hiding += VideoAdvertisementSuccessPopup_Hiding;
			_videoAdvertisementSuccessPopup.CloseButtonClicked += VideoAdvertisementSuccessPopup_CloseClicked;
			_videoAdvertisementSuccessPopup.OkButtonClicked += VideoAdvertisementSuccessPopup_OkClicked;
		}

		protected override void Deactivation()
		{
			_videoAdvertisementSuccessPopup.Showing -= VideoAdvertisementSuccessPopup_Showing;
			_videoAdvertisementSuccessPopup.Hiding -= VideoAdvertisementSuccessPopup_Hiding;
			_videoAdvertisementSuccessPopup.CloseButtonClicked -= VideoAdvertisementSuccessPopup_CloseClicked;
			_videoAdvertisementSuccessPopup.OkButtonClicked -= VideoAdvertisementSuccessPopup_OkClicked;
			_videoAdvertisementSuccessPopup = null;
		}        

		private void VideoAdvertisementSuccessPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();
		}

		private void VideoAdvertisementSuccessPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void VideoAdvertisementSuccessPopup_CloseClicked()
		{
            // Close uses the close-click sound and hides the popup through the UI service.
            _appInject.SoundService.PlayCloseClickSfx();

			_appInject.UIService.Hide(_videoAdvertisementSuccessPopup);
		}

		private void VideoAdvertisementSuccessPopup_OkClicked()
		{
			// OK only gets the plain click sound in this handler.
			_appInject.SoundService.PlayClickSfx();
		}
	}
}
