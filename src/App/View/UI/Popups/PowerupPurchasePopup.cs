/*
 * Shows a powerup purchase popup with a name, a description, a price and a ResourceItemsPanel of
 * items. There are two Setup overloads. Both reset the panel, add one item, and fill in the name
 * and description. They differ only in the price: an integer price shows the coin icon, while free
 * text hides it. Purchase, close and fader clicks are re-raised as C# events, each only when
 * subscribed. The purchase button's RectTransform is exposed for callers that need its on-screen
 * position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.Reward;

namespace Modules.App.View.UI.Popups
{
    public class PowerupPurchasePopup : UIPopupView
    {
        #region Public typedef

        public event Action CloseButtonClicked;
        public event Action FaderButtonClicked;
        public event Action PurchaseButtonClicked;

        #endregion

        #region Inspector variables

        [SerializeField] private Text _powerupNameText = null;
        [SerializeField] private Text _descriptionText = null;
        [SerializeField] private Text _powerupPriceText = null;
        [SerializeField] private Image _coinIconImage = null;
        [SerializeField] private ResourceItemsPanel _resourcesPanel = null;
        [SerializeField] private RectTransform _purchaseButtonRect = null;

        #endregion

        #region Properties

        /// <summary>
        /// Gives outside code the purchase button's RectTransform, for example to position
        /// something relative to the button.
        /// </summary>
        public RectTransform PurchaseButtonRect { get { return _purchaseButtonRect; } }

        #endregion


        #region Public methods

        /// <summary>
        /// Calls ResetAllItems before adding the single item, then selects the coin-priced display
        /// through the int overload of SetPowerupPrice.
        /// </summary>
        public void Setup(string resourceID, Sprite icon, int powerupAmount, int powerupPrice, string name, string description)
        {
            ResetAllItems();

            AddPanelItem(resourceID, icon, powerupAmount);
            SetPowerupPrice(powerupPrice);
            SetPowerupName(name);
            SetPowerupDescription(description);
        }

        /// <summary>
        /// Same sequence as the int overload, but the string overload hides the coin icon and shows
        /// freeText where the price would be.
        /// </summary>
        public void Setup(string resourceID, Sprite icon, int powerupAmount, string freeText, string name, string description)
        {
            ResetAllItems();

            AddPanelItem(resourceID, icon, powerupAmount);
            SetPowerupPrice(freeText);
            SetPowerupName(name);
            SetPowerupDescription(description);
        }

        public void SetPowerupName(string name)
        {
            _powerupNameText.text = name;
        }

        public void SetPowerupDescription(string description)
        {
            _descriptionText.text = description;
        }

        /// <summary>
        /// Turns the coin icon on and clamps negative prices to 0. For example, a price of -1 shows
        /// "0" next to the coin.
        /// </summary>
        public void SetPowerupPrice(int price)
        {
            _coinIconImage.gameObject.SetActive(true);
            _powerupPriceText.text = (price < 0 ? 0 : price).ToString();
        }

        /// <summary>
        /// Turns the coin icon off and shows the given text unchanged. Whichever overload ran last
        /// decides whether the coin is visible.
        /// </summary>
        public void SetPowerupPrice(string freeText)
        {
            _coinIconImage.gameObject.SetActive(false);
            _powerupPriceText.text = freeText;
        }


        /// <summary>
        /// Returns the ResourceItem created by the panel, so the caller can adjust that item
        /// further.
        /// </summary>
        public ResourceItem AddPanelItem(string resourceID, Sprite icon, int amount)
        {
            return _resourcesPanel.AddPanelItem(resourceID, icon, amount);
        }

        public void ResetAllItems()
        {
            _resourcesPanel.ResetAllItems();
        }

        public void RemovePanelItem(string resourceID)
        {
            _resourcesPanel.RemovePanelItem(resourceID);
        }

        public void SetResourceItemIcon(string resourceID, Sprite icon)
        {
            _resourcesPanel.SetResourceItemIcon(resourceID, icon);
        }

        /// <summary>
        /// Forwards to the panel's SetResourceItemAmount; the item is found by resourceID.
        /// </summary>
        public void SetPowerupItemAmount(string resourceID, int amount)
        {
            _resourcesPanel.SetResourceItemAmount(resourceID, amount);
        }

        /// <summary>
        /// Public entry point for the purchase button, which raises PurchaseButtonClicked.
        /// </summary>
        public void OnPurchaseButtonClicked()
        {
            OnPurchaseClicked();
        }

        public void OnCloseButtonClicked()
        {
            OnCloseClicked();
        }

        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        #endregion
        #region Private methods

        private void OnPurchaseClicked()
        {
            if (PurchaseButtonClicked != null)
            {
                PurchaseButtonClicked();
            }
        }

        private void OnCloseClicked()
        {
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked();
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
