/*
 * Runs the popup offered when the player runs out of moves, selling extra moves for coins. On each
 * show it reads the Moves purchase from StoreModel, displays its amount and price, shows the
 * resources panel, and subscribes to the purchase result signals until hide. Play On checks the
 * connection and coins before handing the purchase to StoreService. The UIPurchaseMoves signal
 * then hides the popup and continues the game, while the success and failed signals show their own
 * popups.
 */
using Modules.App.Data.Purchases;
using Modules.App.Data.Resources;
using Modules.App.Extensions;
using Modules.App.Models;
using Modules.App.Services.Store;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
    public class OutOfMovesPopupMediator : PopupViewMediator
    {
        private OutOfMovesPopup _outOfMovesPopup;

        /// <summary>
        /// Read on every access, so the mediator always uses the model that _appInject currently
        /// holds.
        /// </summary>
        private StoreModel _storeModel
        {
            get { return _appInject.StoreModel; }
        }

        /// <summary>
        /// Set on each show and cleared on hide. Play On and Close both use it, so they rely on the
        /// popup being shown.
        /// </summary>
        private Purchase _purchase;
        private bool _purchaseClicked;

        protected override void Activation()
        {
            _outOfMovesPopup = (OutOfMovesPopup) _view;
            _outOfMovesPopup.Showing += OutOfMovesPopup_Showing;
            _outOfMovesPopup.Hiding += OutOfMovesPopup_Hiding;
            _outOfMovesPopup.PlayOnButtonClicked += OutOfMovesPopup_PlayOnClicked;
            _outOfMovesPopup.CloseButtonClicked += OutOfMovesPopup_CloseClicked;
            // Unlike the purchase result signals, this listener lives for the mediator's whole
            // active life, not just while the popup is shown.
            _appInject.UIPurchaseMoves.AddListener(OutOfMovesPopup_PurchaseCompleted);
        }

        protected override void Deactivation()
        {
            _outOfMovesPopup.Showing -= OutOfMovesPopup_Showing;
            _outOfMovesPopup.Hiding -= OutOfMovesPopup_Hiding;
            _outOfMovesPopup.PlayOnButtonClicked -= OutOfMovesPopup_PlayOnClicked;
            _outOfMovesPopup.CloseButtonClicked -= OutOfMovesPopup_CloseClicked;
            _outOfMovesPopup = null;
            _appInject.UIPurchaseMoves.RemoveListener(OutOfMovesPopup_PurchaseCompleted);
        }

        private void OutOfMovesPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
            _purchaseClicked = false;
            _appInject.UIService.Show(_appInject.UIService.ResourcesPanel);
            _appInject.PurchaseSuccessSignal.AddListener(App_PurchaseSuccess);
            _appInject.PurchaseFailedSignal.AddListener(App_PurchaseFailed);
            _purchase = _storeModel.GetPurchaseByType(VirtualResourceType.Moves);
            
            PurchaseProduct purchaseProduct = _purchase.Product;
            PurchasePrice purchasePrice = _purchase.Price;
            // Amount and price are cast to int for display and for the coin check.
            int movesAmount = (int) purchaseProduct.Amount;
            int movesPrice = (int) purchasePrice.Price;
            Setup(movesAmount, movesPrice);
        }

        private void OutOfMovesPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
            _purchase = null;
            _appInject.UIService.Hide(_appInject.UIService.ResourcesPanel);
            _appInject.PurchaseSuccessSignal.RemoveListener(App_PurchaseSuccess);
            _appInject.PurchaseFailedSignal.RemoveListener(App_PurchaseFailed);
        }

        private void Setup(int additionalMovesAmount, int additionalMovesPrice)
        {
            _outOfMovesPopup.SetAdditionalMovesCount(additionalMovesAmount);
            _outOfMovesPopup.SetAdditionalMovesPrice(additionalMovesPrice);
        }

        private void OutOfMovesPopup_PlayOnClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            // Guards against repeated taps while a purchase is in progress. The flag is cleared by
            // the no-connection branch, by the three purchase signal handlers, and on the next
            // show.
            if (_purchaseClicked)
            {
                return;
            }
            _purchaseClicked = true;
            //Check connection
            _appInject.ConnectionService.CheckConnection(() =>
                {
                    int coinsAmount = (int) _purchase.Price.Price;
                    // With too few coins the shop popup opens and the method returns with
                    // _purchaseClicked still set. Later Play On taps are then ignored until a
                    // purchase signal arrives or the popup is shown again.
                    if (!_appInject.CoinsCommands.HasCoinsFor(coinsAmount))
                    {
                        _appInject.UIService.ShowShopPopup();
                        return;
                    }

                    // CurrentPurchase is set before PurchaseItem so the store model holds the
                    // purchase while it is being bought.
                    _storeModel.CurrentPurchase = _purchase;
                    _appInject.StoreService.PurchaseItem(_purchase);
                },
                () =>
                {
                    // no connection
                    _purchaseClicked = false;
                    _appInject.UIService.ShowNoInternetConnectionPopup();
                });
        }

        private void OutOfMovesPopup_CloseClicked()
        {
            _appInject.SoundService.PlayCloseClickSfx();
            // Declining removes this purchase from PreviousInternalPurchases before hiding.
            _storeModel.PreviousInternalPurchases.RemoveObject(_purchase);
            _appInject.UIService.Hide(_outOfMovesPopup);
        }

        private void OutOfMovesPopup_PurchaseCompleted()
        {
            _purchaseClicked = false;
            _appInject.UIService.Hide(_outOfMovesPopup);
            // The popup is hidden first, and then the interrupted game is resumed.
            _appInject.GameController.ContinueGame();
        }

        private void App_PurchaseSuccess(Purchase purchase)
        {
            _purchaseClicked = false;
            _appInject.UIService.ShowPurchaseSuccessPopup();
        }

        private void App_PurchaseFailed(Purchase purchase, PurchaseFailTypes failType)
        {
            _purchaseClicked = false;
            _appInject.UIService.ShowPurchaseFailedPopup();
        }
    }
}
