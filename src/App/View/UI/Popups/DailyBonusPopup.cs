/*
 * Shows a daily bonus popup, forwards calendar and today's-prize setup calls to its two child
 * panels, and reports clicks as events. The claim-prize click comes from the prize panel's own
 * event. Initialize subscribes to it after base initialization and Release unsubscribes before
 * base release, so the handler is attached only between those two calls. Close and fader clicks
 * arrive through inspector-bound methods instead. Calendar items are added by item type and reward
 * type, and are then addressed by day number for setup, reward changes or removal.
 */
using System;
using UnityEngine;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.DailyBonus;

namespace Modules.App.View.UI.Popups
{
	public class DailyBonusPopup : UIPopupView
	{
		[SerializeField]
		private CalendarItemsPanel _calendarItemsPanel;
		[SerializeField]
		private TodayPrizeInfoPanel _todayPrizeInfoPanel;

		/// <summary>
		/// Close popup.
		/// </summary>
		public event Action CloseButtonClicked;

		/// <summary>
		/// Close popup.
		/// </summary>
		public event Action FaderButtonClicked;

		/// <summary>
		/// Claim prize.
		/// </summary>
		public event Action ClaimPrizeButtonClicked;

		public DailyBonusPopup() : base()
		{
		}

		protected override void Initialize()
		{
			base.Initialize();

			// This links the prize panel's claim button to ClaimPrizeButtonClicked. Release must
			// remove the same handler so a released popup stops reacting to the panel.
			_todayPrizeInfoPanel.ClaimPrizeButtonClicked += OnClaimPrizeClicked;
		}

		protected override void Release()
		{
			// Unsubscribing before base.Release undoes Initialize in reverse order.
			_todayPrizeInfoPanel.ClaimPrizeButtonClicked -= OnClaimPrizeClicked;

			base.Release();
		}

		public CalendarItem AddCalendarPanelItem(CalendarItemType calendarItemType, RewardTypes rewardType)
		{
			// Returns the item the calendar panel creates, so the caller can work with it
			// directly.
			return _calendarItemsPanel.AddPanelItem(calendarItemType, rewardType);
		}

		public void ResetAllCalendarPanelItems()
		{
			_calendarItemsPanel.ResetAllItems();
		}

		public void RemoveCalendarPanelItem(int dayNumber)
		{
			_calendarItemsPanel.RemovePanelItem(dayNumber);
		}

		public void SetupCalendarItem(int dayNumber, CalendarItemType calendarItemType)
		{
			_calendarItemsPanel.SetupItem(dayNumber, calendarItemType);
		}

		public void SetCalendarItemRewardType(int dayNumber, RewardTypes rewardType)
		{
			_calendarItemsPanel.SetItemRewardType(dayNumber, rewardType);
		}

		public void SetupTodayPrizeInfoPanel(RewardTypes rewardType, int amount, string name)
		{
			_todayPrizeInfoPanel.Setup(rewardType, amount, name);
		}

		public void SetTodayRewardIcon(RewardTypes rewardType)
		{
			_todayPrizeInfoPanel.SetRewardIcon(rewardType);
		}

		public void SetTodayRewaradItemAmount(int amount)
		{
			_todayPrizeInfoPanel.SetRewaradItemAmount(amount);
		}

		public void SetTodayRewaradItemName(string name)
		{
			_todayPrizeInfoPanel.SetRewaradItemName(name);
		}

		public void SetTodayPrizeInfoPanelMessage(string message)
		{
			_todayPrizeInfoPanel.SetMessage(message);
		}

		public void SetTodayPrizeInfoPanelClaimPrizeButtonText(string buttonText)
		{
			_todayPrizeInfoPanel.SetClaimPrizeButtonText(buttonText);
		}

		public void SetTodayPrizeInfoPanelClaimPrizeButtonEnabled(bool isEnable)
		{
			_todayPrizeInfoPanel.SetClaimPrizeButtonEnabled(isEnable);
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
			// This event is separate from CloseButtonClicked, although both are documented as
			// closing the popup, so a subscriber can tell the two click sources apart.
			if (this.FaderButtonClicked != null)
				this.FaderButtonClicked();
		}

		/// <summary>
		/// Reached through the prize panel's event subscribed in Initialize, not through an
		/// inspector binding.
		/// </summary>
		private void OnClaimPrizeClicked()
		{
			if (this.ClaimPrizeButtonClicked != null)
				this.ClaimPrizeButtonClicked();
		}
	}
}
