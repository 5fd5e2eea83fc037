/*
 * Mediates the daily bonus popup. Activation casts the shared view and subscribes to its show,
 * hide, close and claim events, and Deactivation removes the same four handlers before nulling the
 * field. Showing and hiding play the popup sounds, and close plays its sound and then hides the
 * popup through UIService.
 */
using Modules.App.Data.Rewards;
using Modules.App.Models;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
    public class DailyBonusPopupMediator : PopupViewMediator
    {
        /// <summary>
        /// Set in Activation and nulled in Deactivation, so handlers may only run between the two.
        /// </summary>
        private DailyBonusPopup _dailyBonusPopup;

        protected override void Activation()
        {
            _dailyBonusPopup = (DailyBonusPopup) _view;
            _dailyBonusPopup.Showing += DailyBonusPopup_Showing;
            _dailyBonusPopup.Hiding += DailyBonusPopup_Hiding;
            _dailyBonusPopup.CloseButtonClicked += DailyBonusPopup_CloseClicked;
            _dailyBonusPopup.ClaimPrizeButtonClicked += DailyBonusPopup_ClaimPrizeClicked;
        }

        protected override void Deactivation()
        {
            _dailyBonusPopup.Showing -= DailyBonusPopup_Showing;
            _dailyBonusPopup.Hiding -= DailyBonusPopup_Hiding;
            _dailyBonusPopup.CloseButtonClicked -= DailyBonusPopup_CloseClicked;
            _dailyBonusPopup.ClaimPrizeButtonClicked -= DailyBonusPopup_ClaimPrizeClicked;
            _dailyBonusPopup = null;
        }

        private void DailyBonusPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
        }

        private void DailyBonusPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
        }

        private void DailyBonusPopup_CloseClicked()
        {
            _appInject.SoundService.PlayCloseClickSfx();
            _appInject.UIService.Hide(_dailyBonusPopup);
        }

        /// <summary>
        /// This handler plays the click sound and does not hide the popup.
        /// </summary>
        private void DailyBonusPopup_ClaimPrizeClicked()
        {
            _appInject.SoundService.PlayClickSfx();
        }
    }
}
