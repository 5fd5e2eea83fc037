/*
 * Lists the store's external purchases and runs one purchase at a time. Activation subscribes to
 * the list-loaded signal for the mediator's whole lifetime, so a list that arrives late rebuilds
 * the items while the popup is active. Buying checks the connection, stores the chosen product as
 * the current purchase, shows a loading popup and starts the purchase a few frames later. The
 * purchase result signals, subscribed only while shown, then close the loading popup and either
 * open the success or failure popup or, when cancelled, leave the shop open.
 */
using System.Collections.Generic;

using Modules.App.Data.Purchases;

using Modules.App.Models;

using Modules.App.Services.Const;
using Modules.App.Services.Store;

using Modules.App.View.UI.Popups;
using Modules.App.View.Mediators.Base;

namespace Modules.App.View.Mediators.Popups
{
	public class ShopPopupMediator : PopupViewMediator
	{
		#region Fields

		private ShopPopup _shopPopup;

		/// <summary>
		/// Set on a buy click and cleared by connection failure and by both result handlers; it
		/// also resets on each Showing.
		/// </summary>
		private bool _purchaseClicked;

		private StoreModel _storeModel { get { return _appInject.StoreModel; } }

		#endregion


		#region View lifecycle methods

		protected override void Activation()
		{
			_shopPopup = (ShopPopup)_view;

			_shopPopup.Showing += ShopPopup_Showing;
			_shopPopup.Hiding += ShopPopup_Hiding;
			_shopPopup.CloseButtonClicked += ShopPopup_CloseClicked;
			_shopPopup.BuyItemButtonClicked += ShopPopup_BuyItemClicked;
			
			// Unlike the purchase signals, this one is subscribed in Activation, so it can fire
			// while the popup is hidden; the handler checks for that.
			_appInject.ExternalPurchasesListLoaded.AddListener(StoreService_PurchaseLoaded);
		}

		protected override void Deactivation()
		{
			_shopPopup.Showing -= ShopPopup_Showing;
			_shopPopup.Hiding -= ShopPopup_Hiding;
			_shopPopup.CloseButtonClicked -= ShopPopup_CloseClicked;
			_shopPopup.BuyItemButtonClicked -= ShopPopup_BuyItemClicked;

			_shopPopup = null;

			_appInject.ExternalPurchasesListLoaded.RemoveListener(StoreService_PurchaseLoaded);
		}

		#endregion


		#region Event handlers

		private void ShopPopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();

			_appInject.PurchaseSuccessSignal.AddListener(App_PurchaseSuccess);
			_appInject.PurchaseFailedSignal.AddListener(App_PurchaseFailed);

			_purchaseClicked = false;

			CreatePurchaseList();
		}

		private void ShopPopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();

			_appInject.PurchaseSuccessSignal.RemoveListener(App_PurchaseSuccess);
			_appInject.PurchaseFailedSignal.RemoveListener(App_PurchaseFailed);
		}

		private void CreatePurchaseList()
		{
			_shopPopup.ResetAllItems();

			// Without access to the list, the view shows its loading state and stays empty until
			// the list-loaded signal rebuilds it. Setup runs in both states.
			if (_storeModel.AccessExternalPurchase)
			{
				var purchaseList = _storeModel.ExternalPurchasesList;
				for (var i = 0; i < purchaseList.Count; i++)
				{
					var purchase = purchaseList[i];

					var purchaseProduct = purchase.Product;
					var purchasePrice = purchase.Price;

					var productSprite = _appInject.SpriteProvider.Get(purchaseProduct.Tag);

					// Both amounts are cast to int, dropping any fraction, and the price uses the
					// store's preformatted string instead of a number.
					_shopPopup.AddShopItem(
						purchaseProduct.Id,
						productSprite,
						(int)purchaseProduct.BaseAmount,
						(int)purchaseProduct.AdditionalAmount,
						purchasePrice.FormattedPrice);
				}

				_shopPopup.SetType(ShopPopupType.Ready);
			}
			else
			{
				_shopPopup.SetType(ShopPopupType.Loading);
			}

			_shopPopup.Setup();
		}

		private void ShopPopup_CloseClicked()
		{
			_appInject.SoundService.PlayCloseClickSfx();
			_appInject.UIService.Hide(_shopPopup);
		}

		private void ShopPopup_BuyItemClicked(string productId)
		{
			_appInject.SoundService.PlayClickSfx();

			if (_purchaseClicked)
				return;

			_purchaseClicked = true;

			_appInject.ConnectionService.CheckConnection(() =>
			{
				var purchase = _storeModel.GetPurchaseByID(productId);
				// The chosen product becomes the store model's current purchase; the success popup
				// later reads it, and DelayedPurchase buys it.
				_storeModel.CurrentPurchase = purchase;

				_appInject.UIService.ShowLoadingPopup();
				StartCoroutine(DelayedPurchase());
			},
			() =>
			{
				_purchaseClicked = false;
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		/// <summary>
		/// Yields five end-of-frame waits before buying, so the loading popup has five frames to
		/// appear before the purchase call runs.
		/// </summary>
		private System.Collections.IEnumerator DelayedPurchase()
		{
			for (int i = 0; i < 5; i++)
			{
				yield return new UnityEngine.WaitForEndOfFrame();
			}

			// Re-reads CurrentPurchase after the wait, so the item bought is whatever is current
			// at that moment.
			Purchase purchase = _storeModel.CurrentPurchase;
			_appInject.StoreService.PurchaseItem(purchase);
		}

		#endregion


		#region Events

		private void App_PurchaseSuccess(Purchase purchase)
		{
			_appInject.UIService.HideLoadingPopup();

			_appInject.UIService.ShowPurchaseSuccessPopup();
			_purchaseClicked = false;
			_appInject.UIService.Hide(_shopPopup);
		}

		private void App_PurchaseFailed(Purchase purchase, PurchaseFailTypes failType)
		{
			_appInject.UIService.HideLoadingPopup();

			_purchaseClicked = false;

			// A cancelled purchase shows no failure popup and keeps the shop open, but the lock
			// and loading popup are still released.
			if (failType == PurchaseFailTypes.PurchaseCancelled)
				return;

			_appInject.UIService.ShowPurchaseFailedPopup();
			_appInject.UIService.Hide(_shopPopup);
		}

		private void StoreService_PurchaseLoaded()
		{
			// Ignores list updates while the mediator's component is inactive; the next Showing
			// rebuilds the list anyway.
			if (!isActiveAndEnabled)
				return;

			CreatePurchaseList();
		}

		#endregion
	}
}
