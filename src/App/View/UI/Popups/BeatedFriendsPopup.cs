/*
 * Popup that wraps a BeatedFriendsPanel and hands it the friend list and per-friend item updates,
 * keyed by user ID. Per-friend share clicks come up from the panel and are re-raised with the user
 * ID. Close, fader and share-all come from public handlers with no parameters. Initialize
 * subscribes to the panel and Release unsubscribes, so the two must stay paired.
 */
namespace Modules.App.View.UI.Popups
{
    using System;
    using Modules.App.Data.Users;
    using Modules.App.View.UI.Base;
    using Modules.App.View.UI.Panels.PopupsPanels.BeatedFriends;
    using System.Collections.Generic;
    using UnityEngine;

    public class BeatedFriendsPopup : UIPopupView
    {
        #region Fields

        [SerializeField]
        private BeatedFriendsPanel _beatedFriendsPanel;

        #endregion

        #region Events

        /// <summary>
        /// Every event starts with an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event Action CloseButtonClicked = delegate { };
        public event Action FaderButtonClicked = delegate { };
        public event Action ShareAllButtonClicked = delegate { };
        /// <summary>
        /// Only this event carries data: the user ID of the friend whose share button was pressed.
        /// </summary>
        public event Action<string> ShareButtonClicked = delegate { };

        #endregion

        #region Methods

        protected override void Initialize()
        {
            base.Initialize();
            // Subscribed after base.Initialize and removed before base.Release, so panel clicks
            // are relayed only between the two.
            _beatedFriendsPanel.ShareButtonClicked += OnShareClicked;
        }

        protected override void Release()
        {
            _beatedFriendsPanel.ShareButtonClicked -= OnShareClicked;
            base.Release();
        }

        public void SetBeatedFriends(List<Friend> friends)
        {
            _beatedFriendsPanel.SetData(friends);
        }

        public void ResetAllBeatedFriendsPanelItems()
        {
            _beatedFriendsPanel.ResetAllItems();
        }

        public void RemoveBeatedFriendsPanelItem(string userID)
        {
            _beatedFriendsPanel.RemovePanelItem(userID);
        }

        public void SetBeatedFriendsPanelItemShareButtonInteractable(string userID, bool isIneractable)
        {
            _beatedFriendsPanel.SetItemShareButtonInteractable(userID, isIneractable);
        }

        public void SetBeatedFriendsPanelItemAvatar(string userID, Sprite avatarIcon)
        {
            _beatedFriendsPanel.SetItemAvatar(userID, avatarIcon);
        }

        public void SetBeatedFriendsPanelItemName(string userID, string nameString)
        {
            _beatedFriendsPanel.SetItemName(userID, nameString);
        }

        //button close
        public void OnCloseButtonClicked()
        {
            OnCloseClicked();
        }

        /// <summary>
        /// Fader clicks raise FaderButtonClicked, not CloseButtonClicked.
        /// </summary>
        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        public void OnShareAllButtonClicked()
        {
            OnShareAllClicked();
        }

        private void OnShareClicked(string userID)
        {
            ShareButtonClicked(userID);
        }

        private void OnShareAllClicked()
        {
            ShareAllButtonClicked();
        }

        private void OnCloseClicked()
        {
            CloseButtonClicked();
        }
        private void OnFaderClicked()
        {
            FaderButtonClicked();
        }
        #endregion
    }
}
