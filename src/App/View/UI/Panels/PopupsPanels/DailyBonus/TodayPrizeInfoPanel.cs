/*
 * Displays today's daily-bonus reward. The reward has an icon looked up by reward type in a
 * configuration list, a clamped "x" amount, a name, a message and a claim button. Callers fill it
 * through Setup and the separate message and button setters. They listen to
 * ClaimPrizeButtonClicked, which is raised only from the button handler.
 */
using System;
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.DailyBonus
{
    public class TodayPrizeInfoPanel : UIPanelView
    {
        public event Action ClaimPrizeButtonClicked;

        [SerializeField]
        private Image _rewardIconImage;

        [SerializeField]
        private Text _rewardItemAmountText;

        [SerializeField]
        private Text _rewardItemNameText;

        [SerializeField]
        private Text _messageText;

        [SerializeField]
        private Button _claimPrizeButton;

        [SerializeField]
        private Text _buttonText;

        /// <summary>
        /// Source of the icons; SetRewardIcon resolves each reward type through this list.
        /// </summary>
        [SerializeField]
        private RewardItemsConfigurationList _rewardItemsConfigurationList;

        /// <summary>
        /// Sets only the icon, amount and name. The message, the button text and the button state
        /// keep their previous values until their own setters run.
        /// </summary>
        public void Setup(RewardTypes rewardType, int amount, string name)
        {
            SetRewardIcon(rewardType);
            SetRewaradItemAmount(amount);
            SetRewaradItemName(name);
        }

        public void SetRewardIcon(RewardTypes rewardType)
        {
            RewardItemConfiguration rewardItemConfiguration = _rewardItemsConfigurationList.GetRewardItemConfiguration(rewardType);
            _rewardIconImage.sprite = rewardItemConfiguration.Icon;
            // Resizes the image to the new sprite's pixel size, so icons of different sizes are
            // not stretched to the previous one's size.
            _rewardIconImage.SetNativeSize();
        }

        public void SetRewaradItemAmount(int amount)
        {
            // Negative amounts show as zero: -5 gives "x0", 3 gives "x3".
            _rewardItemAmountText.text = "x" + (amount < 0 ? 0 : amount); 
        }

        public void SetRewaradItemName(string name)
        {
            _rewardItemNameText.text = name;
        }

        public void SetMessage(string message)
        {
            _messageText.text = message;
        }

        public void SetClaimPrizeButtonText(string buttonText)
        {
            _buttonText.text = buttonText;
        }

        public void SetClaimPrizeButtonEnabled(bool isEnable)
        {
            // This only blocks clicks through the button itself; calling OnClaimPrizeButtonClicked
            // directly still raises the event.
            _claimPrizeButton.interactable = isEnable;
        }

        #region Actions handlers

        public void OnClaimPrizeButtonClicked()
        {
            OnClaimPrizeClicked();
        }

        private void OnClaimPrizeClicked()
        {
            // With no subscribers the click has no effect.
            if (ClaimPrizeButtonClicked != null)
            {
                ClaimPrizeButtonClicked();
            }
        }

        #endregion
    }
}
