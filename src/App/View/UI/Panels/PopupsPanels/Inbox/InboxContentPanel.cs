/*
 * Hosts three alternative inbox views: a gift message list, an empty-inbox notice and a
 * no-connection prompt. A caller first records which view to show with SetType. Setup then makes
 * that view visible and hides the other two. Item calls keyed by gift ID go straight to the
 * message list. The list's accept event and the no-connection panel's connect event are re-raised
 * here; they are subscribed in Initialize and removed in Release.
 */
using System;
using System.Collections.Generic;
using Modules.App.Data.Gifts;
using Modules.App.Services.Localization;
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.Inbox
{
    public class InboxContentPanel : UIPanelView
    {
        #region Action events

        public event Action<string> AcceptButtonClicked;

        public event Action ConnectButtonClicked;

        #endregion

        /// <summary>
        /// The last value given to SetType; Setup reads it.
        /// </summary>
        public InboxPanelType InboxPanelType
        {
            get
            {
                return _inboxPanelType;
            }
        }

        [SerializeField]
        private MessagesPanel _messagesPanel;

        [SerializeField]
        private NoMessagesPanel _noMessagesPanel;

        [SerializeField]
        private NoConnectionPanel _noConnectionPanel;

        /// <summary>
        /// Holds the enum's default value until SetType runs.
        /// </summary>
        private InboxPanelType _inboxPanelType;

        protected override void Initialize()
        {
            base.Initialize();

            _messagesPanel.AcceptButtonClicked += OnAcceptClicked;
            _noConnectionPanel.ConnectButtonClicked += OnConnectClicked;
        }

        protected override void Release()
        {
            _messagesPanel.AcceptButtonClicked -= OnAcceptClicked;
            _noConnectionPanel.ConnectButtonClicked -= OnConnectClicked;

            base.Release();
        }

        public void SetType(InboxPanelType inboxPanelType)
        {
            _inboxPanelType = inboxPanelType;
        }

        /// <summary>
        /// Only the panel matching the stored type is shown. A value that matches none of the three
        /// hides all of them.
        /// </summary>
        public void Setup()
        {
            SetMessagesPanelActive(_inboxPanelType == InboxPanelType.MessagesPanel);
            SetNoMessagesPanelActive(_inboxPanelType == InboxPanelType.NoMessagesPanel);
            SetNoConnectionPanelActive(_inboxPanelType == InboxPanelType.NoConnectionPanel);
        }

        public void SetMessagesPanelActive(bool isActive)
        {
            _messagesPanel.SetVisible(isActive);
        }

        public void SetNoMessagesPanelActive(bool isActive)
        {
            _noMessagesPanel.SetVisible(isActive);
        }

        public void SetNoConnectionPanelActive(bool isActive)
        {
            _noConnectionPanel.SetVisible(isActive);
        }

        /// <summary>
        /// The message panel keeps this list by reference, and it shrinks when items are removed
        /// there.
        /// </summary>
        public void SetMessagesItems(List<Gift> gifts)
        {
            _messagesPanel.SetData(gifts);
        }

        public void ResetAllMessagesPanelItems()
        {
            _messagesPanel.ResetAllItems();
        }

        public void RemoveMessagesPanelItem(string giftID)
        {
            _messagesPanel.RemovePanelItem(giftID);
        }

        /// <summary>
        /// These item setters reach only gifts whose rows are currently visible in the scroller;
        /// other gifts are silently skipped.
        /// </summary>
        public void SetItemAcceptButtonInteractable(string giftID, bool isInteractable)
        {
            _messagesPanel.SetItemAcceptButtonInteractable(giftID, isInteractable);
        }

        public void SetMessagesPanelItemAvatar(string giftID, Sprite avatarIcon)
        {
            _messagesPanel.SetItemAvatar(giftID, avatarIcon);
        }

        public void SetMessagesPanelItemName(string giftID, string nameString)
        {
            _messagesPanel.SetItemName(giftID, nameString);
        }

        #region Actions handlers

        /// <summary>
        /// Passes on the gift ID from the accepted row unchanged; with no subscribers nothing
        /// happens.
        /// </summary>
        private void OnAcceptClicked(string giftID)
        {
             if (AcceptButtonClicked != null)
            {
                AcceptButtonClicked(giftID);
            }
        }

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
