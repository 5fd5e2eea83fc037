/*
 * Shows a content locker popup and turns its button clicks into C# events for whatever code
 * subscribes. Setup fills the title and subtitle, switches the locked and unlocked panels as
 * opposites of isUnlocked, and passes isLanmezaConnected to the locked panel. Friend slots are
 * handed to the main panel either by index or by friend id. Each public On...ButtonClicked method
 * is bound in the inspector and calls a private raiser, which invokes its event only when a
 * handler is subscribed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.ContentLocker;

namespace Modules.App.View.UI.Popups
{
	public class ContentLockerPopup : UIPopupView
	{
		[SerializeField]
		private Text _titleText;
		[SerializeField]
		private MainPanel _mainPanel;
		[SerializeField]
		private LockedElementsPanel _lockedElementsPanel;
		[SerializeField]
		private RectTransform _unlockedElementsPanel;

		public event Action CloseButtonClicked;

		public event Action ContinueButtonClicked;

		public event Action AskFriendsButtonClicked;

		public event Action ConnectButtonClicked;

		public event Action UnlockButtonClicked;

		public ContentLockerPopup() : base()
		{
		}

		public void SetTitle(string title)
		{
			_titleText.text = title;
		}

		public void SetSubtitle(string subtitle)
		{
			_mainPanel.SetSubtitle(subtitle);
		}

		public void Setup(string title, string subtitle, bool isUnlocked, bool isLanmezaConnected)
		{
			SetTitle(title);
			SetSubtitle(subtitle);

			_mainPanel.SetupCat(isUnlocked);
			// The locked panel is visible only when isUnlocked is false, and the unlocked panel
			// only when it is true, so exactly one of them shows after Setup.
			_lockedElementsPanel.SetVisible(!isUnlocked);
			_unlockedElementsPanel.gameObject.SetActive(isUnlocked);
			// This runs even when unlocked, so the locked panel's connected state stays current
			// while the panel is hidden.
			_lockedElementsPanel.Setup(isLanmezaConnected);
		}

		/// <summary>
		/// This overload addresses a friend slot by its position; the overload below lets the main
		/// panel find the slot by friend id.
		/// </summary>
		public void SetupFriend(int index, bool isUnocked, Sprite avatar, string friendId)
		{
			_mainPanel.SetupFriend(index, isUnocked, avatar, friendId);
		}

		public void SetupFriend(string friendId, bool isUnocked, Sprite avatar)
		{
			_mainPanel.SetupFriend(friendId, isUnocked, avatar);
		}

		//Be called from inspector.
		public void OnCloseButtonClicked()
		{
			this.OnCloseClicked();
		}

		public void OnContinueButtonClicked()
		{
			this.OnContinueClicked();
		}

		public void OnAskFriendsButtonClicked()
		{
			this.OnAskFriendsClicked();
		}

		public void OnConnectButtonClicked()
		{
			this.OnConnectClicked();
		}

		public void OnUnlockButtonClicked()
		{
			this.OnUnlockClicked();
		}

		private void OnCloseClicked()
		{
			// The null check skips the call when nobody has subscribed, because invoking a null
			// event would throw a NullReferenceException.
			if (this.CloseButtonClicked != null)
				this.CloseButtonClicked();
		}

		private void OnContinueClicked()
		{
			if (this.ContinueButtonClicked != null)
				this.ContinueButtonClicked();
		}

		private void OnAskFriendsClicked()
		{
			if (this.AskFriendsButtonClicked != null)
				this.AskFriendsButtonClicked();
		}

		private void OnConnectClicked()
		{
			if (this.ConnectButtonClicked != null)
				this.ConnectButtonClicked();
		}

		private void OnUnlockClicked()
		{
			if (this.UnlockButtonClicked != null)
				this.UnlockButtonClicked();
		}
	}
}
