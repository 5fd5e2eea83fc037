/*
 * Sells one powerup in a popup. Normally it charges coins for the store model's current purchase.
 * While the powerup-buy tutorial is still pending, it instead hands out the reward model's current
 * reward for free. Activation wires the view's events. Showing decides the mode, subscribes to the
 * app's purchase or reward signals, fills the view, and either points the tutorial arrow at the
 * purchase button or shows the resources panel. Hiding removes those subscriptions. A click flag
 * blocks repeat purchases until a result signal, a coin shortfall or a connection failure clears
 * it.
 */
using strange.extensions.mediation.impl;

using Modules.App.Data.Rewards;
using Modules.App.Data.Purchases;

using Modules.App.Models;

using Modules.App.Services.Store;

using Modules.App.View.UI.Popups;

using Modules.App.View.Mediators.Base;

namespace Modules.App.View.Mediators.Popups
{
	public class PowerupPurchasePopupMediator : PopupViewMediator
	{
		#region Fields

		/// <summary>
		/// Set from the injected view in Activation and cleared in Deactivation, so every handler
		/// assumes it is non-null between those calls.
		/// </summary>
		private PowerupPurchasePopup _powerupPurchasePopup;

		/// <summary>
		/// Read through the injected accessor on every use instead of being cached, so it always
		/// reflects the current store model.
		/// </summary>
		private StoreModel _storeModel { get { return _appInject.StoreModel; } }

		#endregion


		#region View lifecycle methods

		/// <summary>
		/// The explicit cast throws InvalidCastException if the mediated view is not a
		/// PowerupPurchasePopup; the four subscriptions stay live until Deactivation removes them.
		/// </summary>
		protected override void Activation()
		{
			_powerupPurchasePopup = (PowerupPurchasePopup)_view;

			_powerupPurchasePopup.Showing += PowerupPurchasePopup_Showing;
			_powerupPurchasePopup.Hiding += PowerupPurchasePopup_Hiding;
			_powerupPurchasePopup.PurchaseButtonClicked += PowerupPurchasePopup_PurchaseClicked;
			_powerupPurchasePopup.CloseButtonClicked += PowerupPurchasePopup_CloseClicked;
		}

		protected override void Deactivation()
		{
			_powerupPurchasePopup.Showing -= PowerupPurchasePopup_Showing;
			_powerupPurchasePopup.Hiding -= PowerupPurchasePopup_Hiding;
			_powerupPurchasePopup.PurchaseButtonClicked -= PowerupPurchasePopup_PurchaseClicked;
			_powerupPurchasePopup.CloseButtonClicked -= PowerupPurchasePopup_CloseClicked;

			_powerupPurchasePopup = null;
		}

		#endregion


		#region Event handlers

		/// <summary>
		/// Fixed once per Showing; Hiding, the click handlers and Setup all read it, which keeps
		/// the listeners removed on hide matched to those added on show.
		/// </summary>
		private bool _isNeedUITutorial;

		private void PowerupPurchasePopup_Showing()
		{
			_appInject.SoundService.PlayOpenPopupSfx();
			// Clears any leftover lock from an earlier display, so a fresh popup always accepts
			// its first click.
			_purchaseClicked = false;

			_appInject.PurchaseSuccessSignal.AddListener(App_PurchaseSuccess);
			_appInject.PurchaseFailedSignal.AddListener(App_PurchaseFailed);

			// Must be computed before Setup, because Setup picks reward data or purchase data from
			// this flag.
			_isNeedUITutorial = _appInject.TutorialModel.IsNeedTutorialByType(m3core.v3.type.TypeTutorial.POWER_UP_BUY);

			Setup();

			if (_isNeedUITutorial)
			{
				// The reward and connection listeners are only added in tutorial mode; Hiding
				// removes them under the same flag.
				_appInject.RewardSuccessSignal.AddListener(App_RewardSuccess);
				_appInject.RewardFailedSignal.AddListener(App_RewardFailed);
				_appInject.ConnectionStateChangedSignal.AddListener(App_ConnectionStateChanged);

				_appInject.UITutorialPositioningArrowSignal.Dispatch(_powerupPurchasePopup.GetOpenClipLength(),
					UI.Panels.PopupsPanels.Tutorial.ArrowPositioningType.OnTheBottom,
					_powerupPurchasePopup.PurchaseButtonRect, 25.0f);
			}
			else
			{
				_appInject.UIService.Show(_appInject.UIService.ResourcesPanel);
			}
		}

		/// <summary>
		/// Restores the tutorial arrow once the connection comes back, since the no-connection
		/// branch of the purchase click hides it.
		/// </summary>
		private void App_ConnectionStateChanged(bool isConnected)
		{
			if (isConnected && _isNeedUITutorial)
			{
				_appInject.UITutorialPositioningArrowSignal.Dispatch(_powerupPurchasePopup.GetOpenClipLength(),
					UI.Panels.PopupsPanels.Tutorial.ArrowPositioningType.OnTheBottom,
					_powerupPurchasePopup.PurchaseButtonRect, 25.0f);
			}
		}

		private void PowerupPurchasePopup_Hiding()
		{
			_appInject.SoundService.PlayClosePopupSfx();
			// Hidden unconditionally, even in tutorial mode where Showing never showed it.
			_appInject.UIService.Hide(_appInject.UIService.ResourcesPanel);

			_appInject.PurchaseSuccessSignal.RemoveListener(App_PurchaseSuccess);
			_appInject.PurchaseFailedSignal.RemoveListener(App_PurchaseFailed);

			if (_isNeedUITutorial)
			{
				_appInject.RewardSuccessSignal.RemoveListener(App_RewardSuccess);
				_appInject.RewardFailedSignal.RemoveListener(App_RewardFailed);
				_appInject.ConnectionStateChangedSignal.RemoveListener(App_ConnectionStateChanged);
			}
		}

		/// <summary>
		/// Set on the first purchase click and cleared by every result path, so only one purchase
		/// or reward request is in flight at a time.
		/// </summary>
		private bool _purchaseClicked;

		private void PowerupPurchasePopup_PurchaseClicked()
		{
			// The click sound plays even when the click is then ignored by the guard.
			_appInject.SoundService.PlayClickSfx();

			if (_purchaseClicked)
				return;

			_purchaseClicked = true;

			_appInject.ConnectionService.CheckConnection(() =>
			{
				// Tutorial mode grants the reward as temporary; the outcome returns through
				// App_RewardSuccess or App_RewardFailed.
				if (_isNeedUITutorial)
				{
					Reward reward = _appInject.RewardModel.CurrentReward;
					_appInject.RewardsCommands.ReceiveTemporaryReward(reward);
				}
				else
				{
					Purchase purchase = _storeModel.CurrentPurchase;

					// The cast drops any fraction, so a price of 49.9 is checked as 49 coins.
					int price = (int) purchase.Price.Price;
					if (!_appInject.CoinsCommands.HasCoinsFor(price))
					{
						// No request was started, so the lock is released before sending the
						// player to the shop.
						_purchaseClicked = false;
						_appInject.UIService.ShowShopPopup();
						return;
					}

					// The outcome arrives through App_PurchaseSuccess or App_PurchaseFailed, which
					// release the lock.
					_appInject.StoreService.PurchaseItem(purchase);
				}
			},
			() =>
			{
				if (_isNeedUITutorial)
				{
					// The arrow is re-dispatched by App_ConnectionStateChanged when the connection
					// returns.
					_appInject.UITutorialHideArrowSignal.Dispatch();
				}

				_purchaseClicked = false;
				_appInject.UIService.ShowNoInternetConnectionPopup();
			});
		}

		private void PowerupPurchasePopup_CloseClicked()
		{
			_appInject.SoundService.PlayCloseClickSfx();

			// In tutorial mode closing is ignored, so the only way out is through the purchase
			// button.
			if (_isNeedUITutorial)
				return;

			// Clearing the current purchase lets the next Setup fall back to the previous-purchase
			// stack.
			_storeModel.CurrentPurchase = null;
			_appInject.UIService.Hide(_powerupPurchasePopup);
		}

		#endregion


		#region Private methods

		/// <summary>
		/// Requires, outside tutorial mode, that either CurrentPurchase is set or
		/// PreviousInternalPurchases holds at least one entry.
		/// </summary>
		private void Setup()
		{
			string powerupName;
			string powerupDescription;

			if (_isNeedUITutorial)
			{
				Reward reward = _appInject.RewardModel.CurrentReward;
				GetPowerupTexts(reward.Resource.Type, out powerupName, out powerupDescription);

				// In tutorial mode the localized "free" text takes the place of the numeric price.
				_powerupPurchasePopup.Setup(reward.Id.ToString(),
					_appInject.SpriteProvider.Get(reward.Tag),
					(int)reward.Resource.Amount,
					_appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_Free),
					powerupName,
					powerupDescription);
			}
			else
			{
				// Pops the most recently pushed previous purchase, so a popup reopened after
				// another one returns to the item it last offered.
				if (_storeModel.CurrentPurchase == null && _storeModel.PreviousInternalPurchases.Count > 0)
					_storeModel.CurrentPurchase = _storeModel.PreviousInternalPurchases.Pop();

				Purchase purchase = _storeModel.CurrentPurchase;

				PurchaseProduct purchaseProduct = purchase.Product;
				PurchasePrice purchasePrice = purchase.Price;

				GetPowerupTexts(purchaseProduct.Type, out powerupName, out powerupDescription);

				_powerupPurchasePopup.Setup(purchaseProduct.Id, _appInject.SpriteProvider.Get(purchaseProduct.Tag),
					(int)purchaseProduct.Amount,
					(int)purchasePrice.Price, powerupName, powerupDescription);
			}
		}

		/// <summary>
		/// Maps five powerup types to localized names and descriptions; any other type leaves both
		/// as empty strings.
		/// </summary>
		private void GetPowerupTexts(Data.Resources.VirtualResourceType type, out string powerupName, out string powerupDescription)
		{
			powerupName = powerupDescription = string.Empty;

			switch (type)
			{
				case Data.Resources.VirtualResourceType.PowerupRemoveOne:
					powerupName = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_Pick);
					powerupDescription = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_PickDescription);
					break;

				case Data.Resources.VirtualResourceType.PowerupRemoveLine:
					powerupName = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_Boer);
					powerupDescription = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_BoerDescription);
					break;

				case Data.Resources.VirtualResourceType.PowerupSwapTwo:
					powerupName = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_Paw);
					powerupDescription = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_PawDescription);
					break;

				case Data.Resources.VirtualResourceType.PowerupRemove3Area3x3:
					powerupName = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_TNT);
					powerupDescription = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_TNTDescription);
					break;

				case Data.Resources.VirtualResourceType.PowerupShuffle:
					powerupName = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_Bats);
					powerupDescription = _appInject.LocalizationService.Get(Services.Const.AppTexts.PowerupPurchase_BatsDescription);
					break;
			}
		}

		#endregion


		#region Events

		private void App_RewardSuccess(Reward reward)
		{
			// Points CurrentPurchase at the store entry for the rewarded type, because the success
			// popup's Setup reads CurrentPurchase to show the item.
			_storeModel.CurrentPurchase = _storeModel.GetPurchaseByType(reward.Resource.Type);
			_purchaseClicked = false;
			
			_appInject.UIService.ShowPurchaseSuccessPopup();
			_appInject.UIService.Hide(_powerupPurchasePopup);
		}

		/// <summary>
		/// Unlike a failed purchase, this leaves the popup open, so the tutorial step can be
		/// retried.
		/// </summary>
		private void App_RewardFailed(Reward reward)
		{
			_purchaseClicked = false;
			_storeModel.CurrentPurchase = _storeModel.GetPurchaseByType(reward.Resource.Type);
			_appInject.UIService.ShowPurchaseFailedPopup();
		}

		private void App_PurchaseSuccess(Purchase purchase)
		{
			_purchaseClicked = false;
			_appInject.UIService.ShowPurchaseSuccessPopup();
			_appInject.UIService.Hide(_powerupPurchasePopup);
		}

		private void App_PurchaseFailed(Purchase purchase, PurchaseFailTypes failType)
		{
			_purchaseClicked = false;
			_appInject.UIService.ShowPurchaseFailedPopup();
			_appInject.UIService.Hide(_powerupPurchasePopup);
		}

		#endregion
	}
}
