/*
 * Runs the popup that appears after the player beats friends' scores on a level. On each show,
 * Setup fills the popup from the first beaten friend and the count of the others. Share sends a
 * brag to every beaten friend once and logs a single analytics post. More switches to the beaten
 * friends list, and Close just hides the popup.
 */
using System.Collections.Generic;
using Modules.App.Data.Users;
using Modules.App.Extensions;
using Modules.App.Services.Analytics;
using Modules.App.Services.Const;
using Modules.App.View.Mediators.Base;
using Modules.App.View.UI.Popups;

namespace Modules.App.View.Mediators.Popups
{
    public class NewRecordPopupMediator : PopupViewMediator
    {
        private NewRecordPopup _newRecordPopup;
        /// <summary>
        /// Reset on each show, so Share sends brags at most once per showing even if it is tapped
        /// repeatedly.
        /// </summary>
        private bool _shareClicked;

        protected override void Activation()
        {
            _newRecordPopup = (NewRecordPopup) _view;
            _newRecordPopup.Showing += NewRecordPopup_Showing;
            _newRecordPopup.Hiding += NewRecordPopup_Hiding;
            _newRecordPopup.ShareButtonClicked += NewRecordPopup_ShareClicked;
            _newRecordPopup.CloseButtonClicked += NewRecordPopup_CloseClicked;
            _newRecordPopup.MoreButtonClicked += NewRecordPopup_MoreClicked;
        }

        protected override void Deactivation()
        {
            _newRecordPopup.Showing -= NewRecordPopup_Showing;
            _newRecordPopup.Hiding -= NewRecordPopup_Hiding;
            _newRecordPopup.ShareButtonClicked -= NewRecordPopup_ShareClicked;
            _newRecordPopup.CloseButtonClicked -= NewRecordPopup_CloseClicked;
            _newRecordPopup.MoreButtonClicked -= NewRecordPopup_MoreClicked;
            _newRecordPopup = null;
        }

        private void NewRecordPopup_Showing()
        {
            _appInject.SoundService.PlayOpenPopupSfx();
            _shareClicked = false;
            Setup();
        }

        private void NewRecordPopup_Hiding()
        {
            _appInject.SoundService.PlayClosePopupSfx();
        }

        private void NewRecordPopup_CloseClicked()
        {
            _appInject.SoundService.PlayCloseClickSfx();
            _appInject.UIService.Hide(_newRecordPopup);
        }

        private void NewRecordPopup_ShareClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            if (_shareClicked)
            {
                return;
            }

            _shareClicked = true;
            List<Friend> friends = _appInject.InGameModel.BeatedFriends;
            int levelNumber = _appInject.InGameModel.LevelNumber;
            foreach (Friend beatedFriend in friends)
            {
                // One brag goes to each beaten friend, with null for both trailing arguments. The
                // analytics post below is logged once, whatever the number of friends.
                _appInject.LanmezaCommands.SendBragsBeatForUser(beatedFriend.Id, levelNumber, null, null);
            }
            _appInject.AnalyticsService.LogDDNAPostSent(PostObjectsTypes.Brag);
            _appInject.UIService.Hide(_newRecordPopup);
        }

        private void NewRecordPopup_MoreClicked()
        {
            _appInject.SoundService.PlayClickSfx();
            // The popup is hidden before the list popup is shown, so the two are not open
            // together.
            _appInject.UIService.Hide(_newRecordPopup);
            _appInject.UIService.Show(_appInject.UIService.BeatedFriendsPopup);
        }

        private void Setup()
        {
            Player player = _appInject.PlayerModel.CurrentPlayer;
            List<Friend> friends = _appInject.InGameModel.BeatedFriends;
            // Indexes the first entry directly, so the popup expects BeatedFriends to hold at
            // least one friend.
            Friend friend = friends[0];
            
            string messageYouText = _appInject.LocalizationService.Get(AppTexts.BeatedFriends_You_Beated);
            string messageFriendText = _appInject.LocalizationService.Get(AppTexts.BeatedFriends_Top_Friends);

            // Counts the friends beyond the one shown. For example, 3 beaten friends give 2 and
            // turn the extra panel on, while 1 gives 0 and turns it off.
            int friendsAmount = friends.Count - 1;
            _newRecordPopup.SetBeatedFriendsAmount(friendsAmount);
            _newRecordPopup.SetAdditioanlInfoPanelActive(friendsAmount > 0);

            string playerName = player.Name;
            // Empty or null names fall back to localized placeholders, and the same applies to the
            // friend's name below.
            if (string.IsNullOrEmpty(playerName))
            {
                playerName = _appInject.LocalizationService.Get(AppTexts.PlayerName_You_Placeholder);
            }
            string friendName = friend.Name;
            if (string.IsNullOrEmpty(friendName))
            {
                friendName = _appInject.LocalizationService.Get(AppTexts.FriendName_Placeholder);
            }
            _newRecordPopup.SetupInfoPanel(player.Avatar, playerName, friend.Avatar, friendName, messageYouText, messageFriendText);
        }
    }
}
