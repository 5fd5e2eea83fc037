/*
 * Shows a reward popup with a title, a reward name, a message and a ResourceItemsPanel of reward
 * items. The button layout depends on a RewardPopupTypes value: SetType stores it, and Setup
 * applies it, so SetType has to run first. Reward items are managed through the panel by
 * resourceID. Claim, okay and fader clicks are re-raised as C# events, each only when subscribed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.Reward;

namespace Modules.App.View.UI.Popups
{
    public class RewardPopup : UIPopupView
    {
        #region Public typedef

        public event Action ClaimButtonClicked;
        public event Action OkayButtonClicked;
        public event Action FaderButtonClicked;

        #endregion

        #region Inspector variables

        [SerializeField] private Text _popupTitle = null;
        [SerializeField] private Text _rewardNameText = null;
        [SerializeField] private Text _messageText = null;
        [SerializeField] private ResourceItemsPanel _resourceItemsPanel = null;
        [SerializeField] private Button _claimButton = null;
        [SerializeField] private Text _claimButtonText = null;
        [SerializeField] private Button _okayButton = null;

        #endregion

        #region Private variables

        /// <summary>
        /// Stores the type from SetType. Setup reads it, and until SetType runs it holds the enum's
        /// default value.
        /// </summary>
        private RewardPopupTypes _popupType;

        #endregion



        #region Public methods

        /// <summary>
        /// Only stores the type; the buttons do not change until Setup runs.
        /// </summary>
        public void SetType(RewardPopupTypes type)
        {
            _popupType = type;
        }

        /// <summary>
        /// Switches the buttons from the stored type. NotificationAndReceive shows claim and hides
        /// okay, Notification shows okay and hides claim, and any other value hides both.
        /// </summary>
        public void Setup()
        {
            _claimButton.gameObject.SetActive(_popupType == RewardPopupTypes.NotificationAndReceive);
            _okayButton.gameObject.SetActive(_popupType == RewardPopupTypes.Notification);
        }

        public void SetPopupTitle(string title)
        {
            _popupTitle.text = title;
        }

        /// <summary>
        /// Changes only the claim button's label, and the okay button keeps its text.
        /// </summary>
        public void SetButtonText(string buttonText)
        {
            _claimButtonText.text = buttonText;
        }

        public void SetRewardName(string rewardName)
        {
            _rewardNameText.text = rewardName;
        }

        public void SetRewardMessage(string message)
        {
            _messageText.text = message;
        }

        /// <summary>
        /// Returns the panel's new ResourceItem so the caller can adjust it further.
        /// </summary>
        public ResourceItem AddRewardPanelItem(string resourceID, Sprite icon, int amount)
        {
            return _resourceItemsPanel.AddPanelItem(resourceID, icon, amount);
        }

        /// <summary>
        /// Affects only the reward items panel; the title, name, message and button state stay as
        /// they are.
        /// </summary>
        public void Reset()
        {
            _resourceItemsPanel.ResetAllItems();
        }

        public void RemovePanelItem(string resourceID)
        {
            _resourceItemsPanel.RemovePanelItem(resourceID);
        }

        public void SetProductItemIcon(string resourceID, Sprite icon)
        {
            _resourceItemsPanel.SetResourceItemIcon(resourceID, icon);
        }

        /// <summary>
        /// Forwards to the panel's SetResourceItemAmount; the item is found by resourceID.
        /// </summary>
        public void SetProductItemAmount(string resourceID, int amount)
        {
            _resourceItemsPanel.SetResourceItemAmount(resourceID, amount);
        }

        /// <summary>
        /// Public entry point for the claim button, which raises ClaimButtonClicked.
        /// </summary>
        public void OnClaimButtonClicked()
        {
            OnClaimClicked();
        }

        /// <summary>
        /// Public entry point for the okay button, which raises OkayButtonClicked.
        /// </summary>
        public void OnOkayButtonClicked()
        {
            OnOkayClicked();
        }

        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        #endregion
        #region Private methods

        private void OnClaimClicked()
        {
            if (ClaimButtonClicked != null)
            {
                ClaimButtonClicked();
            }
        }

        private void OnOkayClicked()
        {
            if (OkayButtonClicked != null)
            {
                OkayButtonClicked();
            }
        }

        private void OnFaderClicked()
        {
            if (FaderButtonClicked != null)
            {
                FaderButtonClicked();
            }
        }

        #endregion
    }
}
