/*
 * A scroller row for a beaten friend with a share button. A press raises ShareButtonClicked with
 * the id stored by the last Setup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Panels.PopupsPanels.Base;
using Modules.App.Data.Users;

namespace Modules.App.View.UI.Panels.PopupsPanels.BeatedFriends
{
    public class BeatedFriendsPanelItem : PanelItemBase
    {
        [SerializeField] Button _shareButton;
        public event Action<string> ShareButtonClicked;

        public void Setup(Friend friend)
        {
            // Forwards the friend's avatar, name and id to the base Setup in the order it expects.
            Setup(friend.Avatar, friend.Name, friend.Id);
        }

        public void SetShareButtonInteractable(bool isInteractable)
        {
            _shareButton.interactable = isInteractable;
        }

        public void OnShareButtonClicked()
        {
            OnShareClicked();
        }

        private void OnShareClicked()
        {
            if (ShareButtonClicked != null)
            {
                // _userID is null until Setup or SetUserID has stored an id.
                ShareButtonClicked(_userID);
            }
        }
    }
}
