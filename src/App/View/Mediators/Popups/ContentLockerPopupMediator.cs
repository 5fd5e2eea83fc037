/*
 * Mediates the content locker popup. Activation casts the shared view to ContentLockerPopup, then
 * subscribes handlers to its show, hide and button events and to the app-wide friend avatar
 * signal; Deactivation removes each of these before dropping the view reference. The handlers play
 * sounds and route to app services: close and continue hide the popup, connect checks the network
 * before dispatching the connect signal, and ask-friends opens the ask-friends popup. Activation
 * must run before any handler, because every handler reads the cached popup field.
 */
using Modules.App.Data.Users;
using Modules.App.Models;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;
using UnityEngine.SceneManagement;

namespace Modules.App.View.Mediators.Popups
{
    public class ContentLockerPopupMediator : PopupViewMediator
    {
        /// <summary>
        /// Typed reference to _view, set in Activation and nulled in Deactivation; the handlers
        /// assume it is non-null.
        /// </summary>
        private ContentLockerPopup _contentLockerPopup;

        protected override void Activation()
        {
            _contentLockerPopup = (ContentLockerPopup) _view;
            _contentLockerPopup.Showing += ContentLockerPopup_Showing;
            _contentLockerPopup.Hiding += ContentLockerPopup_Hiding;
            _contentLockerPopup.CloseButtonClicked += ContentLockerPopup_CloseClicked;
            _contentLockerPopup.ConnectButtonClicked += ContentLockerPopup_ConnectClicked;
            _contentLockerPopup.AskFriendsButtonClicked += ContentLockerPopup_AskFriendsClicked;
            _contentLockerPopup.UnlockButtonClicked += ContentLockerPopup_UnlockClicked;
            _contentLockerPopup.ContinueButtonClicked += ContentLockerPopup_ContinueClicked;
            // This is a global signal rather than a view event, so it is listened to for the whole
            // activation, not only while the popup is shown.
            _appInject.FriendAvatarUpdateSignal.AddListener(ContentLockerPopup_UpdateFriendAvatars);
        }

        protected override void Deactivation()
        {
            _contentLockerPopup.Showing -= ContentLockerPopup_Showing;
            _contentLockerPopup.Hiding -= ContentLockerPopup_Hiding;
            _contentLockerPopup.CloseButtonClicked -= ContentLockerPopup_CloseClicked;
            _contentLockerPopup.ConnectButtonClicked -= ContentLockerPopup_ConnectClicked;
            _contentLockerPopup.AskFriendsButtonClicked -= ContentLockerPopup_AskFriendsClicked;
            _contentLockerPopup.UnlockButtonClicked -= ContentLockerPopup_UnlockClicked;
            _contentLockerPopup.ContinueButtonClicked -= ContentLockerPopup_ContinueClicked;
            // The signal outlives this mediator, so a listener left behind would call SetupFriend
            // on the nulled field.
            _appInject.FriendAvatarUpdateSignal.RemoveListener(ContentLockerPopup_UpdateFriendAvatars);
            _contentLockerPopup = null;
        }

        private void ContentLockerPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
        }

        private void Setup()
        {
            // connected only reflects whether a token exists, not a live network check, and
            // unlocked is fixed to false, so this always sets up the locked state.
            bool connected = _appInject.LanmezaCommands.HasToken();
            bool unlocked = false;
            _contentLockerPopup.Setup("title", "subtitle", unlocked, connected);
        }

        private void ContentLockerPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
        }

        private void ContentLockerPopup_CloseClicked()
        {
            _appInject.SoundService.PlayCloseClickSfx();
            _appInject.UIService.Hide(_contentLockerPopup);
        }

        private void ContentLockerPopup_ConnectClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            // The first callback runs when the connection check succeeds and the second when it
            // fails; this handler does not hide the popup in either case.
            _appInject.ConnectionService.CheckConnection(() =>
            {
                _appInject.ConnectToLanmezaSignal.Dispatch();
            }, () =>
            {
                _appInject.UIService.ShowNoInternetConnectionPopup();
            });
        }

        private void ContentLockerPopup_AskFriendsClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            _appInject.UIService.Show(_appInject.UIService.AskFriendsPopup);
        }

        private void ContentLockerPopup_UnlockClicked()
        {
            _appInject.SoundService.PlayClickSfx();
        }

        private void ContentLockerPopup_ContinueClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            _appInject.UIService.Hide(_contentLockerPopup);
        }

        private void ContentLockerPopup_UpdateFriendAvatars(Friend friend)
        {
            // Each avatar update is forwarded keyed by the friend's id, with the flag always
            // passed as true.
            _contentLockerPopup.SetupFriend(friend.Id, true, friend.Avatar);
        }
    }
}
