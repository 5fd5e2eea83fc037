/*
 * Backs the purchase-failed popup with open and close sounds, and hides it when its okay button is
 * pressed. Handlers are attached in Activation and detached in Deactivation.
 */
using Modules.App.View.UI.Popups;
using Modules.App.View.Mediators.Base;

namespace Modules.App.View.Mediators.Popups
{
	public class PurchaseFailedPopupMediator : PopupViewMediator
	{
		#region Fields

		private PurchaseFailedPopup _purchaseFailedPopup;

		#endregion


		#region View lifecycle methods

		protected override void Activation()
		{
			// The explicit cast throws if the view is another popup type; every handler relies on
			// this field until Deactivation clears it.
			_purchaseFailedPopup = (PurchaseFailedPopup)_view;

			_purchaseFailedPopup.Showing += PurchaseFailedPopup_Showing;
			_purchaseFailedPopup.Hiding += PurchaseFailedPopup_Hiding;
			_purchaseFailedPopup.OkayButtonClicked += PurchaseFailedPopup_OkayClicked;
		}

		protected override void Deactivation()
		{
			_purchaseFailedPopup.Showing -= PurchaseFailedPopup_Showing;
			_purchaseFailedPopup.Hiding -= PurchaseFailedPopup_Hiding;
			_purchaseFailedPopup.OkayButtonClicked -= PurchaseFailedPopup_OkayClicked;

			_purchaseFailedPopup = null;
		}

		#endregion


		#region Event handlers

		private void PurchaseFailedPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();
		}

		private void PurchaseFailedPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
		}

		private void PurchaseFailedPopup_OkayClicked()
		{
			_appInject.SoundService.PlayClickSfx();
			// Hiding the popup also fires the Hiding handler, which plays the close sound after
			// the click sound.
			_appInject.UIService.Hide(_purchaseFailedPopup);
		}

		#endregion
	}
}
