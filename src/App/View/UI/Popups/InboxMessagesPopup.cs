/*
 * Shows an inbox popup, forwards message list operations to its content panel, and exposes clicks
 * as events. Messages are passed in as a list of gifts. Each one is then addressed by gift id to
 * change its accept button, avatar or name, or to remove it. Initialize subscribes to the content
 * panel's accept and connect events, and Release removes those subscriptions. Close and fader
 * clicks come from inspector-bound methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Modules.App.Data.Gifts;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.Inbox;

namespace Modules.App.View.UI.Popups
{
	public class InboxMessagesPopup : UIPopupView
	{
		[SerializeField]
		private InboxContentPanel _inboxContentPanel;

		public event Action CloseButtonClicked;

		public event Action FaderButtonClicked;

		public event Action<String> AcceptButtonClicked;

		public event Action ConnectButtonClicked;

		public InboxMessagesPopup() : base()
		{
		}

		protected override void Initialize()
		{
			base.Initialize();

			// The accept event carries a gift id from the content panel, and OnAcceptClicked
			// passes that id on unchanged to AcceptButtonClicked.
			_inboxContentPanel.AcceptButtonClicked += OnAcceptClicked;
			_inboxContentPanel.ConnectButtonClicked += OnConnectClicked;
		}

		protected override void Release()
		{
			// Mirrors Initialize so the panel keeps no handlers of a released popup.
			_inboxContentPanel.AcceptButtonClicked -= OnAcceptClicked;
			_inboxContentPanel.ConnectButtonClicked -= OnConnectClicked;

			base.Release();
		}

		public void SetInboxContentPanelType(InboxPanelType inboxPanelType)
		{
			_inboxContentPanel.SetType(inboxPanelType);
		}

		public void SetupInboxContentPanel()
		{
			_inboxContentPanel.Setup();
		}

		public void SetMessagesItems(List<Gift> gifts)
		{
			_inboxContentPanel.SetMessagesItems(gifts);
		}

		public void ResetAllMessagesPanelItems()
		{
			_inboxContentPanel.ResetAllMessagesPanelItems();
		}

		public void RemoveMessagesPanelItem(String giftID)
		{
			_inboxContentPanel.RemoveMessagesPanelItem(giftID);
		}

		public void SetItemAcceptButtonInteractable(string giftID, bool isInteractable)
		{
			_inboxContentPanel.SetItemAcceptButtonInteractable(giftID, isInteractable);
		}

		public void SetMessagesPanelItemAvatar(string giftID, Sprite avatarIcon)
		{
			_inboxContentPanel.SetMessagesPanelItemAvatar(giftID, avatarIcon);
		}

		public void SetMessagesPanelItemName(string giftID, string nameString)
		{
			_inboxContentPanel.SetMessagesPanelItemName(giftID, nameString);
		}

		//Be called from inspector.
		public void OnCloseButtonClicked()
		{
			this.OnCloseClicked();
		}

		public void OnFaderButtonClicked()
		{
			this.OnFaderClicked();
		}

		private void OnCloseClicked()
		{
			if (this.CloseButtonClicked != null)
				this.CloseButtonClicked();
		}

		private void OnFaderClicked()
		{
			if (this.FaderButtonClicked != null)
				this.FaderButtonClicked();
		}

		private void OnAcceptClicked(String giftID)
		{
			if (this.AcceptButtonClicked != null)
				this.AcceptButtonClicked(giftID);
		}

		private void OnConnectClicked()
		{
			if (this.ConnectButtonClicked != null)
				this.ConnectButtonClicked();
		}
	}
}
