/*
 * Drives the buy-lives popup. While it is shown, the mediator listens for purchase results,
 * life-count changes and the life timer, and it drops those listeners when hidden and again on
 * deactivation. On show it looks up the lives-refill purchase and renders its price and a
 * countdown to the next life. The refill button is enabled only when the player has no lives. A
 * refill click is guarded by _purchaseClicked against repeats, and it checks the connection and
 * the coins before handing the purchase to the store service. The store's success or failure
 * signal then closes this popup and opens a result popup.
 */
using System;
using Modules.App.Data.Purchases;
using Modules.App.Data.Resources;
using Modules.App.Data.Rewards;
using Modules.App.Extensions;
using Modules.App.Models;
using Modules.App.Services;
using Modules.App.Services.Const;
using Modules.App.Services.State.Types;
using Modules.App.Services.Store;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;
using strange.extensions.mediation.impl;

namespace Modules.App.View.Mediators.Popups
{
    public class GetLivesPopupMediator : PopupViewMediator
    {
        private GetLivesPopup _getLivesPopup;
        /// <summary>
        /// The refill purchase is looked up in Showing and cleared in Hiding, so it is only valid
        /// while the popup is shown.
        /// </summary>
        private Purchase _purchase;
        private StoreModel _storeModel { get { return _appInject.StoreModel; } }
        /// <summary>
        /// Set on the first refill click so that later clicks are ignored; it is reset on show, on
        /// a failed connection check and on either purchase result.
        /// </summary>
        private bool _purchaseClicked;

        protected override void Activation()
        {
            _getLivesPopup = (GetLivesPopup) _view;
            _getLivesPopup.Showing += GetLivesPopup_Showing;
            _getLivesPopup.Hiding += GetLivesPopup_Hiding;
            _getLivesPopup.CloseButtonClicked += GetLivesPopup_CloseClicked;
            _getLivesPopup.RefillButtonClicked += GetLivesPopup_RefillClicked;
            _getLivesPopup.GetFreeButtonClicked += GetLivesPopup_GetFreeClicked;
        }

        protected override void Deactivation()
        {
            _getLivesPopup.Showing -= GetLivesPopup_Showing;
            _getLivesPopup.Hiding -= GetLivesPopup_Hiding;
            _getLivesPopup.CloseButtonClicked -= GetLivesPopup_CloseClicked;
            _getLivesPopup.RefillButtonClicked -= GetLivesPopup_RefillClicked;
            _getLivesPopup.GetFreeButtonClicked -= GetLivesPopup_GetFreeClicked;
            _getLivesPopup = null;
            // A popup still shown at release never ran its hide handler, so its listeners go here.
            _appInject.PurchaseSuccessSignal.RemoveListener(App_PurchaseSuccess);
            _appInject.PurchaseFailedSignal.RemoveListener(App_PurchaseFailed);
            _appInject.PlayerLifesChangedSignal.RemoveListener(Player_LifesChanged);
            _appInject.ClientService.UpdateTimerOfLifes -= UpdateTimerOfLife;
        }

        private void GetLivesPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
            _purchaseClicked = false;
            // The resources panel is shown alongside this popup only during gameplay, and Hiding
            // applies the same state test to hide it again.
            if (_appInject.StateManager.CurrentState.StateType == StateType.InGame)
            {
                _appInject.UIService.Show(_appInject.UIService.ResourcesPanel);
            }

            _appInject.PurchaseSuccessSignal.AddListener(App_PurchaseSuccess);
            _appInject.PurchaseFailedSignal.AddListener(App_PurchaseFailed);
            _appInject.PlayerLifesChangedSignal.AddListener(Player_LifesChanged);
            _appInject.ClientService.UpdateTimerOfLifes += UpdateTimerOfLife;
            
            _purchase = _storeModel.GetPurchaseByType(VirtualResourceType.LifesRefill);
            PurchasePrice price = _purchase.Price;
            // The cast to int truncates any fractional price, e.g. 12.9 becomes 12.
            int priceValue = (int) price.Price;
            
            string textTimer = GetTimerText(_appInject.ClientService.UpdateTimerProgress());
            _getLivesPopup.Setup(textTimer, priceValue, GetLivesPopupTypes.Simple);
            bool lifesNotExist = !_appInject.ClientService.HasLifes();
            // Refill is enabled only when the player has zero lives, and Player_LifesChanged keeps
            // this in sync while the popup is shown.
            _getLivesPopup.SetRefillButtonInteractable(lifesNotExist);
        }

        private void GetLivesPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
            if (_appInject.StateManager.CurrentState.StateType == StateType.InGame)
            {
                _appInject.UIService.Hide(_appInject.UIService.ResourcesPanel);
            }
            _appInject.PurchaseSuccessSignal.RemoveListener(App_PurchaseSuccess);
            _appInject.PurchaseFailedSignal.RemoveListener(App_PurchaseFailed);
            _appInject.PlayerLifesChangedSignal.RemoveListener(Player_LifesChanged);
            _appInject.ClientService.UpdateTimerOfLifes -= UpdateTimerOfLife;
            _purchase = null;
        }

        private void GetLivesPopup_RefillClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            // Repeated clicks before a purchase result arrives are ignored apart from the click
            // sound.
            if (_purchaseClicked)
            {
                return;
            }
            _purchaseClicked = true;
            _appInject.ConnectionService.CheckConnection(() =>
            {
                // With full lives the attempt ends here without buying.
                if (_appInject.ClientService.HasFullLifes())
                {
                    return;
                }

                var price = (int) _purchase.Price.Price;
                // If the player is short of coins, the shop popup opens instead of a purchase.
                if (!_appInject.CoinsCommands.HasCoinsFor(price))
                {
                    _appInject.UIService.ShowShopPopup();
                    return;
                }
                
                // The store model's current purchase is set first, and that same object is passed
                // to PurchaseItem.
                _storeModel.CurrentPurchase = _purchase;
                _appInject.StoreService.PurchaseItem(_storeModel.CurrentPurchase);
            }, () =>
            {
                // The guard is cleared on a failed check so that another click can retry.
                _purchaseClicked = false;
                _appInject.UIService.ShowNoInternetConnectionPopup();
            });
        }

        private void GetLivesPopup_GetFreeClicked()
        {
            _appInject.SoundService.PlayClickSfx();
        }

        private void GetLivesPopup_CloseClicked()
        {
            _appInject.SoundService.PlayCloseClickSfx();
            // This must run before Hide, because Hiding sets _purchase to null.
            _storeModel.PreviousInternalPurchases.RemoveObject(_purchase);
            _appInject.UIService.Hide(_getLivesPopup);
        }

        private void UpdateTimerOfLife(DateTime timer)
        {
            _getLivesPopup.SetNextLifeTimer(GetTimerText(timer));
        }

        /// <summary>
        /// Returns the minutes and seconds of the given time, e.g. 00:04:07 gives "04 : 07" with a
        /// colon time separator. When lives are full it returns the localized full label and
        /// ignores the timer.
        /// </summary>
        private string GetTimerText(DateTime timer)
        {
            bool lifesFull = _appInject.ClientService.HasFullLifes();
            string textTimer = !lifesFull ? String.Format("{0:mm : ss}", timer) 
                : _appInject.LocalizationService.Get(AppTexts.ResourceLife_LabelFull);
            return textTimer;
        }

        /// <summary>
        /// Reacts to any purchase success signal while the popup is shown: it clears the guard,
        /// shows the success popup and hides this one.
        /// </summary>
        private void App_PurchaseSuccess(Purchase purchase)
        {
            _purchaseClicked = false;
            _appInject.UIService.ShowPurchaseSuccessPopup();
            _appInject.UIService.Hide(_getLivesPopup);
        }

        /// <summary>
        /// The failure path mirrors success: the guard is cleared and this popup closes behind the
        /// failure popup.
        /// </summary>
        private void App_PurchaseFailed(Purchase purchase, PurchaseFailTypes failType)
        {
            _purchaseClicked = false;
            _appInject.UIService.ShowPurchaseFailedPopup();
            _appInject.UIService.Hide(_getLivesPopup);
        }

        /// <summary>
        /// The refill button state is recomputed from HasLifes rather than from the passed count.
        /// </summary>
        private void Player_LifesChanged(int lifesCount)
        {
            bool lifesExist = _appInject.ClientService.HasLifes();
            _getLivesPopup.SetRefillButtonInteractable(!lifesExist);
        }
    }
}
