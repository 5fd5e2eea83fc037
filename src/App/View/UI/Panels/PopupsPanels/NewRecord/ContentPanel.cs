/*
 * Body of the new-record popup, made of two children. An info panel compares the player with a
 * beaten friend. An additional panel with a beaten-friends count is shown only for multi-beat
 * records. Each method hands its arguments to one child. The additional panel's More click is
 * re-raised as MoreButtonClicked, subscribed in Initialize and removed in Release.
 */
using System;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Popups;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels.NewRecord
{
    public class ContentPanel : UIPanelView
    {
        public event Action MoreButtonClicked;

        [SerializeField]
        private InfoPanel _infoPanel;
        
        [SerializeField]
        private AdditionalInfoPanel _additionalInfoPanel;

        protected override void Initialize()
        {
            base.Initialize();

            _additionalInfoPanel.MoreButtonClicked += OnMoreClicked;
        }

        protected override void Release()
        {
            _additionalInfoPanel.MoreButtonClicked -= OnMoreClicked;

            base.Release();
        }

        /// <summary>
        /// Any type other than MultiBeat hides the additional panel.
        /// </summary>
        public void Setup(NewRecordPopupType newRecordPopupType)
        {
            SetAdditioanlInfoPanelActive(newRecordPopupType == NewRecordPopupType.MultiBeat);
        }

        /// <summary>
        /// Runs the same three steps as InfoPanel.Setup. friendName is used both as the friend's
        /// label and inside the message.
        /// </summary>
        public void SetupInfoPanel(Sprite playerAvatarSprite, string playerName, Sprite friendAvatarSprite, string friendName, string firstPart, string secondPart)
        {
            _infoPanel.SetupPlayer(playerAvatarSprite, playerName);
            _infoPanel.SetupFriend(friendAvatarSprite, friendName);
            _infoPanel.SetMessageText(firstPart, secondPart, friendName);
        }

        public void SetupPlayerInfo(Sprite avatarSprite, string playerName)
        {
            _infoPanel.SetupPlayer(avatarSprite, playerName);
        }

        public void SetupFriendInfo(Sprite avatarSprite, string friendName)
        {
            _infoPanel.SetupFriend(avatarSprite, friendName);
        }
        
        public void SetMessageText(string firstPart, string secondPart, string friendName)
        {
            _infoPanel.SetMessageText(firstPart, secondPart, friendName);
        }

        public void SetBeatedFriendsAmount(int amount)
        {
            _additionalInfoPanel.SetBeatedFriendsAmount(amount);
        }

        /// <summary>
        /// Changes only visibility; the count text keeps its last value.
        /// </summary>
        public void SetAdditioanlInfoPanelActive(bool isActive)
        {
            _additionalInfoPanel.SetVisible(isActive);
        }

        #region Actions handlers

        private void OnMoreClicked()
        {
            if (MoreButtonClicked != null)
            {
                MoreButtonClicked();
            }
        }
        #endregion
    }
}
