/*
 * Plays the open and close popup sounds as the loading popup is shown and hidden. The view
 * reference and both handlers are attached in Activation and detached in Deactivation.
 */
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
    public class LoadingPopupMediator : PopupViewMediator
    {
        private LoadingPopup _loadingPopup;

        protected override void Activation()
        {
            _loadingPopup = (LoadingPopup) _view;
            _loadingPopup.Showing += LoadingPopup_Showing;
            _loadingPopup.Hiding += LoadingPopup_Hiding;
        }

        protected override void Deactivation()
        {
            _loadingPopup.Showing -= LoadingPopup_Showing;
            _loadingPopup.Hiding -= LoadingPopup_Hiding;
            _loadingPopup = null;
        }

        private void LoadingPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
        }

        private void LoadingPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
        }
    }
}
