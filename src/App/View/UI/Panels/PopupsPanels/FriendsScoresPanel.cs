/*
 * Switches a scores popup between a friends leaderboard and a connect prompt. It passes each call
 * to whichever child handles it. Its connect event is re-raised from the connect panel's event,
 * which is subscribed in Initialize and removed in Release.
 */
using System;
using System.Collections.Generic;
using Modules.App.Data.Levels;
using Modules.App.View.UI.Base;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels
{
    public class FriendsScoresPanel : UIViewBase
    {
        public event Action ConnectButtonClicked;

        [SerializeField]
        private FriendsPanel _friendsPanel;

        [SerializeField]
        private ConnectPanel _connectPanel;

        protected override void Initialize()
        {
            base.Initialize();

            _connectPanel.ConnectButtonClicked += OnConnectClicked;
        }

        protected override void Release()
        {
            // Removes the handler added in Initialize before the base release runs.
            _connectPanel.ConnectButtonClicked -= OnConnectClicked;

            base.Release();
        }

        /// <summary>
        /// Exactly one of the two panels is visible: true shows the leaderboard and false shows the
        /// connect panel.
        /// </summary>
        public void Setup(bool isConnected)
        {
            _friendsPanel.SetVisible(isConnected);
            _connectPanel.SetVisible(!isConnected);
        }

        public void SetFriendsLeaderboard(List<LevelScore> leaderboard)
        {
            _friendsPanel.SetData(leaderboard);
        }

        public FriendsPanelItem FindFriendByName(string name)
        {
            return _friendsPanel.FindFriendByName(name);
        }

        public void ResetAllFriends()
        {
            _friendsPanel.ResetAllFriends();
        }

        public void SetMessageText(string message)
        {
            // The message goes to the connect panel, which is visible only when not connected.
            _connectPanel.SetMessageText(message);
        }

        #region Actions handlers

        private void OnConnectClicked()
        {
            if (ConnectButtonClicked != null)
            {
                ConnectButtonClicked();
            }
        }

        #endregion
    }
}
