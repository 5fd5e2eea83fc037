/*
 * Mediates the invite confirmation popup and coordinates it with the social activity popup.
 * Activation caches both popups and subscribes to the show, hide, close and confirm events, and
 * Deactivation unsubscribes them. Whenever this popup hides, the invite button for its friend is
 * re-enabled in the social activity popup.
 */
using Modules.App.Data.Rewards;
using Modules.App.Data.Users;
using Modules.App.Models;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
    public class InviteConfirmPopupMediator : PopupViewMediator
    {
        private InviteConfirmPopup _inviteConfirmPopup;
        /// <summary>
        /// Cached from UIService at activation and not cleared on deactivation.
        /// </summary>
        private SocialActivityPopup _socialActivityPopup;
        /// <summary>
        /// Read through to PlayerModel on each access rather than stored.
        /// </summary>
        private Player _currentPlayer { get { return _appInject.PlayerModel.CurrentPlayer; } }
        
        protected override void Activation()
        {
            _inviteConfirmPopup = (InviteConfirmPopup) _view;
            _socialActivityPopup = _appInject.UIService.SocialActivityPopup;
            _inviteConfirmPopup.Showing += InviteConfirmPopup_Showing;
            _inviteConfirmPopup.Hiding += InviteConfirmPopup_Hiding;
            _inviteConfirmPopup.CloseButtonClicked += InviteConfirmPopup_CloseClicked;
            _inviteConfirmPopup.ConfirmInviteButtonClicked += InviteConfirmPopup_ConfirmInviteClicked;
        }

        protected override void Deactivation()
        {
            _inviteConfirmPopup.Showing -= InviteConfirmPopup_Showing;
            _inviteConfirmPopup.Hiding -= InviteConfirmPopup_Hiding;
            _inviteConfirmPopup.CloseButtonClicked -= InviteConfirmPopup_CloseClicked;
            _inviteConfirmPopup.ConfirmInviteButtonClicked -= InviteConfirmPopup_ConfirmInviteClicked;
            _inviteConfirmPopup = null;
        }

        private void InviteConfirmPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
        }

        private void InviteConfirmPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
            // UserID is read from the popup at hide time, so it names the friend the popup was
            // last set up for. The button is re-enabled whether the popup was closed with the
            // close button or hidden another way.
            string friendId = _inviteConfirmPopup.UserID;
            _socialActivityPopup.SetInvitePanelItemButtonEnable(friendId, true);
        }

        private void InviteConfirmPopup_ConfirmInviteClicked(string userID)
        {
            // Confirming plays the click sound and does not hide the popup itself.
            _appInject.SoundService.PlayClickSfx();
        }

        private void InviteConfirmPopup_CloseClicked()
        {
            _appInject.SoundService.PlayCloseClickSfx();
            // Hiding here triggers InviteConfirmPopup_Hiding, which restores the friend's invite
            // button.
            _appInject.UIService.Hide(_inviteConfirmPopup);
        }
    }
}
