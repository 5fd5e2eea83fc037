/*
 * Handles the no-internet popup shown by other mediators when a connection check fails. Try Again
 * runs a new connection check with the button disabled until the check answers. On success, the
 * popup is hidden and ConnectionStateChangedSignal(true) is dispatched, which lets listeners such
 * as the level target popup replay their queued actions.
 */
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
    public class NoInternetConnectionPopupMediator : PopupViewMediator
    {
        private NoInternetConnectionPopup _noInternetConnectionPopup;

        protected override void Activation()
        {
            _noInternetConnectionPopup = (NoInternetConnectionPopup) _view;
            _noInternetConnectionPopup.Showing += NoInternetConnectionPopup_Showing;
            _noInternetConnectionPopup.Hiding += NoInternetConnectionPopup_Hiding;
            _noInternetConnectionPopup.CloseButtonClicked += NoInternetConnectionPopup_CloseClicked;
            _noInternetConnectionPopup.TryAgainButtonClicked += NoInternetConnectionPopup_TryAgainClicked;
        }

        protected override void Deactivation()
        {
            _noInternetConnectionPopup.Showing -= NoInternetConnectionPopup_Showing;
            _noInternetConnectionPopup.Hiding -= NoInternetConnectionPopup_Hiding;
            _noInternetConnectionPopup.CloseButtonClicked -= NoInternetConnectionPopup_CloseClicked;
            _noInternetConnectionPopup.TryAgainButtonClicked -= NoInternetConnectionPopup_TryAgainClicked;
            _noInternetConnectionPopup = null;
        }

        private void NoInternetConnectionPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
        }

        private void NoInternetConnectionPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
        }

        private void NoInternetConnectionPopup_CloseClicked()
        {
            // Close only plays the click sound in this mediator.
            _appInject.SoundService.PlayCloseClickSfx();
        }

        private void NoInternetConnectionPopup_TryAgainClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            // Disabling the button blocks repeated checks. Each of the two callbacks turns it back
            // on.
            _noInternetConnectionPopup.SetTryAgainButtonInteractable(false);
            _appInject.ConnectionService.CheckConnection(() =>
                {
                    _noInternetConnectionPopup.SetTryAgainButtonInteractable(true);
                    _appInject.UIService.Hide(_noInternetConnectionPopup);
                    // Dispatched after hiding, so listeners reacting to the reconnect run with
                    // this popup already closed.
                    _appInject.ConnectionStateChangedSignal.Dispatch(true);
                },
                () => { _noInternetConnectionPopup.SetTryAgainButtonInteractable(true); });
        }
    }
}
