/*
 * Popup that wraps an AskFriendsPanel. It passes the friend list and per-friend item updates,
 * keyed by user ID, down to the panel, and re-raises the panel's ask clicks and its own close
 * button as events. The subscription made in Initialize is removed in Release, so the two must
 * stay paired.
 */
namespace Modules.App.View.UI.Popups
{
    using System;
    using Modules.App.Data.Users;
    using Modules.App.View.UI.Base;
    using Modules.App.View.UI.Panels.PopupsPanels.AskFriends;
    using System.Collections.Generic;
    using UnityEngine;

    public class AskFriendsPopup : UIPopupView
    {
        #region Fields

        [SerializeField]
        private AskFriendsPanel _askFriendsPanel;

        #endregion

        #region Events

        /// <summary>
        /// Empty delegate defaults let these be raised with no subscribers.
        /// </summary>
        public event Action CloseButtonClicked = delegate { };
        public event Action<string> AskButtonClicked = delegate { };

        #endregion

        #region Methods

        protected override void Initialize()
        {
            base.Initialize();
            _askFriendsPanel.AskButtonClicked += OnAskClicked;
        }

        protected override void Release()
        {
            // Unsubscribing before base.Release reverses the order used in Initialize, where the
            // subscription follows base.Initialize.
            _askFriendsPanel.AskButtonClicked -= OnAskClicked;
            base.Release();
        }

        public void SetAskFriends(List<Friend> friends)
        {
            _askFriendsPanel.SetData(friends);
        }

        public void ResetAllPanelItems()
        {
            _askFriendsPanel.ResetAllItems();
        }

        /// <summary>
        /// Item calls identify a friend by the same user ID string that ask clicks carry.
        /// </summary>
        public void RemovePanelItem(string userID)
        {
            _askFriendsPanel.RemovePanelItem(userID);
        }

        public void SetAskFriendsPanelItemButtonInteractable(string userID, bool isIneractable)
        {
            _askFriendsPanel.SetItemAskButtonInteractable(userID, isIneractable);
        }

        public void SetAskFriendsPanelItemAvatar(string userID, Sprite avatarIcon)
        {
            _askFriendsPanel.SetItemAvatar(userID, avatarIcon);
        }

        public void SetAskFriendsPanelItemName(string userID, string nameString)
        {
            _askFriendsPanel.SetItemName(userID, nameString);
        }

        //button close
        public void OnCloseButtonClicked()
        {
            OnCloseClicked();
        }

        private void OnAskClicked(string userID)
        {
            AskButtonClicked(userID);
        }

        private void OnCloseClicked()
        {
            CloseButtonClicked();
        }
        #endregion
    }
}
