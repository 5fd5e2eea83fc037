/*
 * A scroller row for one friend that adds an ask button to the shared avatar-and-name row. A press
 * is reported as AskButtonClicked with the id stored by the last Setup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Panels.PopupsPanels.Base;
using Modules.App.Data.Users;

namespace Modules.App.View.UI.Panels.PopupsPanels.AskFriends
{
    public class AskFriendsPanelItem : PanelItemBase
    {
        [SerializeField] Button _askButton;
        public event Action<string> AskButtonClicked;

        public void Setup(Friend friend)
        {
            // Passes the friend's avatar, name and id in the order the base Setup takes them.
            Setup(friend.Avatar, friend.Name, friend.Id);
        }

        public void SetAskButtonInteractable(bool isInteractable)
        {
            _askButton.interactable = isInteractable;
        }

        public void OnAskButtonClicked()
        {
            OnAskClicked();
        }

        private void OnAskClicked()
        {
            if (AskButtonClicked != null)
            {
                // _userID is null if neither Setup nor SetUserID has run.
                AskButtonClicked(_userID);
            }
        }
    }
}
