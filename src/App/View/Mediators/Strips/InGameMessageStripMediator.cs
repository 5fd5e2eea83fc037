/*
 * Mediates an in-game message strip popup. Activation casts the view and subscribes to its
 * Showing, Hiding and fader-click events, and Deactivation removes those handlers and drops the
 * reference. Each show fills the title and message with localized texts chosen by the strip's
 * type. Hiding plays the close-popup sound, and a fader click asks the UI service to hide the
 * strip.
 */
namespace Modules.App.View.Mediators.Strips
{
	using Modules.App.View.Mediators.Base;
	using Modules.App.View.UI.Strips;

	public class InGameMessageStripMediator : PopupViewMediator
	{
		private InGameMessageStrip _inGameMessageStrip;


		public InGameMessageStripMediator()
		{
		}
		
		protected override void Activation()
		{
			// The explicit cast throws InvalidCastException if the assigned view is not an
			// InGameMessageStrip.
			_inGameMessageStrip = (InGameMessageStrip)_view;

			_inGameMessageStrip.Showing += InGameMessageStrip_Showing;
			_inGameMessageStrip.Hiding += InGameMessageStrip_Hiding;

			_inGameMessageStrip.FaderButtonClicked += InGameMessageStrip_FaderClicked;
		}

		protected override void Deactivation()
		{
			_inGameMessageStrip.Showing -= InGameMessageStrip_Showing;
			_inGameMessageStrip.Hiding -= InGameMessageStrip_Hiding;

			_inGameMessageStrip.FaderButtonClicked -= InGameMessageStrip_FaderClicked;

			_inGameMessageStrip = null;
		}

		
		private void InGameMessageStrip_Showing()
		{
			InGameMessageStripType messageStripType = _inGameMessageStrip.MessageStripType;

			var title	  = string.Empty;
			var message = string.Empty;

			// Only NoPossibleMoves has a case. Any other strip type leaves both strings empty, and
			// Setup still receives them.
			switch (messageStripType)
			{
				case InGameMessageStripType.NoPossibleMoves:

					title = _appInject.LocalizationService.Get(App.Services.Const.AppTexts.NoPossibleMoves_Title);
					message = _appInject.LocalizationService.Get(App.Services.Const.AppTexts.NoPossibleMoves_Message);

					break;
			}

			_inGameMessageStrip.Setup(title, message);
		}

		private void InGameMessageStrip_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void InGameMessageStrip_FaderClicked()
		{
			_appInject.UIService.Hide(_inGameMessageStrip);
		}
	}
}
