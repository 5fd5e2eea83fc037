/*
 * Plays sounds for a popup shown when no video ad offers are available, and hides it when close is
 * clicked. Activation casts the base view and subscribes four handlers. Deactivation removes the
 * same four and clears the reference, so the handlers run only between the two calls.
 */
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
	public class VideoAdvertisementNoOffersPopupMediator : Base.PopupViewMediator
	{
		/// <summary>
		/// Typed view, valid only between Activation and Deactivation.
		/// </summary>
		private VideoAdvertisementNoOffersPopup _videoAdvertisementNoOffersPopup;

		protected override void Activation()
		{
			_videoAdvertisementNoOffersPopup = (VideoAdvertisementNoOffersPopup) _view;

			_videoAdvertisementNoOffersPopup.Showing += VideoAdvertisementNoOffersPopup_Showing;
			_videoAdvertisementNoOffersPopup.Hiding += VideoAdvertisementNoOffersPopup_Hiding;
			_videoAdvertisementNoOffersPopup.CloseButtonClicked += VideoAdvertisementNoOffersPopup_CloseClicked;
			_videoAdvertisementNoOffersPopup.OkButtonClicked += VideoAdvertisementNoOffersPopup_OkClicked;
		}

		protected override void Deactivation()
		{
			_videoAdvertisementNoOffersPopup.Showing -= VideoAdvertisementNoOffersPopup_Showing;
			_videoAdvertisementNoOffersPopup.Hiding -= VideoAdvertisementNoOffersPopup_Hiding;
			_videoAdvertisementNoOffersPopup.CloseButtonClicked -= VideoAdvertisementNoOffersPopup_CloseClicked;
			_videoAdvertisementNoOffersPopup.OkButtonClicked -= VideoAdvertisementNoOffersPopup_OkClicked;
			_videoAdvertisementNoOffersPopup = null;
		}

		private void VideoAdvertisementNoOffersPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();
		}

		private void VideoAdvertisementNoOffersPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void VideoAdvertisementNoOffersPopup_CloseClicked()
		{
			// The close-click sound plays before the UI service is asked to hide the popup.
			_appInject.SoundService.PlayCloseClickSfx();

			_appInject.UIService.Hide(_videoAdvertisementNoOffersPopup);
		}

		private void VideoAdvertisementNoOffersPopup_OkClicked()
		{
			// OK plays the plain click sound, while close plays the close-click sound and also
			// hides the popup.
			_appInject.SoundService.PlayClickSfx();
		}
	}
}
