/*
 * Holds an invite list and a gift list, with one shown at a time, plus a message line. The tabs
 * panel passes data and per-user item updates down to InvitePanel or GiftPanel, keyed by user ID.
 * Clicks from those panels come back up through its own events. Their switch buttons are turned
 * into a SocialActivityPopupType, so a listener can call SwitchPanels with it. Subscriptions to
 * the child panels are made in Initialize and removed in Release.
 */
namespace Modules.App.View.UI.Panels.PopupsPanels.SocialActivity
{
    using System;
    using System.Collections.Generic;
    
    using UnityEngine;
    using UnityEngine.UI;
    
    using Data.Users;
    using View.UI.Popups;
    using Modules.App.View.UI.Base;


    public class TabsPanel : UIPanelView
    {
        /// <summary>
        /// Raised with the user ID that InvitePanel reports when its invite button is clicked.
        /// </summary>
        public event Action<string>                   InviteButtonClicked;
        public event Action<string>                   SendGiftButtonClicked;
        /// <summary>
        /// Carries the popup type to switch to: GiftPopup from the invite panel's switch button,
        /// InvitePopup from the gift panel's.
        /// </summary>
        public event Action<SocialActivityPopupType>  SwitchPopupTypeButtonClicked;
        
        [SerializeField] private InvitePanel _invitePanel;
        [SerializeField] private GiftPanel   _giftPanel;
        
        [SerializeField] private Text        _messageText;
        [SerializeField] private Text        _messageValueText;
        
        /// <summary>
        /// base.Initialize runs before the child panels are subscribed to.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            
            _invitePanel.InviteButtonClicked += OnInviteClicked;
            _invitePanel.TurnOnGiftButtonClicked += OnTurnOnGiftClicked;

            _giftPanel.SendGiftButtonClicked += OnSendGiftClicked;
            _giftPanel.TurnOnInviteButtonClicked += OnTurnOnInviteClicked;
        }

        /// <summary>
        /// Release removes exactly the four handlers Initialize added, then calls base.Release
        /// last. This keeps the order the reverse of Initialize.
        /// </summary>
        protected override void Release()
        {
            _invitePanel.InviteButtonClicked -= OnInviteClicked;
            _invitePanel.TurnOnGiftButtonClicked -= OnTurnOnGiftClicked;
            
            _giftPanel.SendGiftButtonClicked -= OnSendGiftClicked;
            _giftPanel.TurnOnInviteButtonClicked -= OnTurnOnInviteClicked;

            base.Release();
        }

        /// <summary>
        /// Each child panel's visibility is set from its own comparison. Any other popup type hides
        /// both panels.
        /// </summary>
        public void SwitchPanels(SocialActivityPopupType invitesPopupType)
        {
            SetInvitePanelActive(invitesPopupType == SocialActivityPopupType.InvitePopup);
            SetGiftPanelActive(invitesPopupType == SocialActivityPopupType.GiftPopup);
        }

        public void SetMessageText(string message)
        {
            _messageText.text = message;
        }

        public void SetMessageValue(int messageValue)
        {
            // Negative values are shown as zero, so -5 shows "+0" and 12 shows "+12".
            _messageValueText.text = $"+{(messageValue < 0 ? 0 : messageValue)}";
        }
        
        public void SetInvitePanelActive(bool isActive)
        {
            _invitePanel.SetVisible(isActive);
        }

        /// <summary>
        /// These calls only forward to the invite panel with the same arguments. Handling of
        /// unknown user IDs is up to InvitePanel.
        /// </summary>
        public void SetInviteFriends(List<Friend> friends)
        {
            _invitePanel.SetData(friends);
        }

        public void ResetAllInvitePanelItems()
        {
            _invitePanel.ResetAllItems();
        }
        
        public void RemoveInvitePanelItem(string userID)
        {
            _invitePanel.RemovePanelItem(userID);
        }

        public void SetInvitePanelItemAvatar(string userID, Sprite avatarIcon)
        {
            _invitePanel.SetItemAvatar(userID, avatarIcon);
        }

        public void SetInvitePanelItemName(string userID, string nameString)
        {
            _invitePanel.SetItemName(userID, nameString);
        }
        
        public void SetInvitePanelItemButtonEnable(string userID, bool isEnable)
        {
            _invitePanel.SetItemInviteButtonEnable(userID, isEnable);
        }

        public void SetGiftPanelActive(bool isActive)
        {
            _giftPanel.SetVisible(isActive);
        }

        /// <summary>
        /// The gift-panel calls likewise forward unchanged to GiftPanel.
        /// </summary>
        public void SetGiftFriends(List<Friend> friends)
        {
            _giftPanel.SetData(friends);
        }

        public void ResetAllGiftPanelItems()
        {
            _giftPanel.ResetAllItems();
        }

        public void RemoveGiftPanelItem(string userID)
        {
            _giftPanel.RemovePanelItem(userID);
        }

        public void SetGiftPanelItemAvatar(string userID, Sprite avatarIcon)
        {
            _giftPanel.SetItemAvatar(userID, avatarIcon);
        }

        public void SetGiftPanelItemName(string userID, string nameString)
        {
            _giftPanel.SetItemName(userID, nameString);
        }
        
        public void SetGiftPanelItemNextGiftTimerValue(string userID, DateTime time)
        {
            _giftPanel.SetItemNextGiftTimerValue(userID, time);
        }

        /// <summary>
        /// The time is passed along with the enabled flag, so the gift panel can use it when the
        /// item is switched.
        /// </summary>
        public void SwitchGiftPanelItemSendGiftEnabled(string userID, bool isActive, DateTime time)
        {
            _giftPanel.SwitchItemSendGiftEnabled(userID, isActive, time);
        }

        public void SetItemSendGiftButtonEnable(string userID, bool isEnable)
        {
            _giftPanel.SetItemSendGiftButtonEnable(userID, isEnable);
        }
        
        /// <summary>
        /// Passes the child panel's click on under this panel's own event, so listeners only need
        /// to subscribe here.
        /// </summary>
        private void OnInviteClicked(string userID)
        {
            InviteButtonClicked?.Invoke(userID);
        }
        
        private void OnSendGiftClicked(string userID)
        {
            SendGiftButtonClicked?.Invoke(userID);
        }

        /// <summary>
        /// A click on the invite panel's switch-to-gifts button becomes a request for GiftPopup.
        /// </summary>
        private void OnTurnOnGiftClicked()
        {
            SwitchPopupTypeButtonClicked?.Invoke(SocialActivityPopupType.GiftPopup);
        }

        private void OnTurnOnInviteClicked()
        {
            SwitchPopupTypeButtonClicked?.Invoke(SocialActivityPopupType.InvitePopup);
        }
    }
}
