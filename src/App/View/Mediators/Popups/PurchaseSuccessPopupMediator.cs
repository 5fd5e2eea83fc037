/*
 * Shows the item from the store model's current purchase after a successful purchase or tutorial
 * reward. When the powerup-buy tutorial is pending, it aims the tutorial arrow at the continue
 * button and signals the tutorial's end when the popup is left. Hiding clears the current
 * purchase, so each success popup consumes it.
 */
using Modules.App.View.UI.Popups;
using Modules.App.View.Mediators.Base;

namespace Modules.App.View.Mediators.Popups
{
	public class PurchaseSuccessPopupMediator : PopupViewMediator
	{
		#region Fields

		private PurchaseSuccessPopup _purchaseSuccessPopup;

		#endregion


		#region View lifecycle methods

		protected override void Activation()
		{
			_purchaseSuccessPopup = (PurchaseSuccessPopup)_view;

			_purchaseSuccessPopup.Showing += PurchaseSuccessPopup_Showing;
			_purchaseSuccessPopup.Hiding += PurchaseSuccessPopup_Hiding;
			_purchaseSuccessPopup.ContinueButtonClicked += PurchaseSuccessPopup_ContinueClicked;
		}

		protected override void Deactivation()
		{
			_purchaseSuccessPopup.Showing -= PurchaseSuccessPopup_Showing;
			_purchaseSuccessPopup.Hiding -= PurchaseSuccessPopup_Hiding;
			_purchaseSuccessPopup.ContinueButtonClicked -= PurchaseSuccessPopup_ContinueClicked;

			_purchaseSuccessPopup = null;
		}

		#endregion


		#region Event handlers

		/// <summary>
		/// Captured on each Showing so the continue and hiding handlers agree on whether the
		/// tutorial-end signal applies.
		/// </summary>
		private bool _isNeedUITutorial;

		private void PurchaseSuccessPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();

			_isNeedUITutorial = _appInject.TutorialModel.IsNeedTutorialByType(m3core.v3.type.TypeTutorial.POWER_UP_BUY);

			// Setup expects StoreModel.CurrentPurchase to be set by whoever opened this popup.
			Setup();

			if (_isNeedUITutorial)
			{
				_appInject.UITutorialPositioningArrowSignal.Dispatch(_purchaseSuccessPopup.GetOpenClipLength(),
					UI.Panels.PopupsPanels.Tutorial.ArrowPositioningType.OnTheBottom,
					_purchaseSuccessPopup.ContinueButtonRect, 25.0f);
			}
		}

		private void PurchaseSuccessPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();

			if (_isNeedUITutorial && _appInject.TutorialModel.IsUITutorialEnabled)
			{
				_appInject.UITutorialEndedSignal.Dispatch();
			}

			// Clearing here means the powerup popup's Setup falls back to the previous-purchase
			// stack next time.
			_appInject.StoreModel.CurrentPurchase = null;
		}

		private void PurchaseSuccessPopup_ContinueClicked()
		{
			_appInject.SoundService.PlayClickSfx();

			if (_isNeedUITutorial && _appInject.TutorialModel.IsUITutorialEnabled)
			{
				_appInject.UITutorialEndedSignal.Dispatch();
			}

			_appInject.UIService.Hide(_purchaseSuccessPopup);
		}

		#endregion


		#region Private methods

		private void Setup()
		{
			var purchase = _appInject.StoreModel.CurrentPurchase;

			_purchaseSuccessPopup.ResetAllItems();
			// The amount is always passed as 0 here; only the product id and sprite come from the
			// purchase.
			_purchaseSuccessPopup.AddResourcePanelItem(purchase.Product.Id, _appInject.SpriteProvider.Get(purchase.Product.Tag), 0);
		}

		#endregion
	}
}
