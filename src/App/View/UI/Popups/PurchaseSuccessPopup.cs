/*
 * Shows a purchase-success popup that lists the purchased resources in a ResourceItemsPanel. Every
 * item operation is forwarded to that panel by resourceID. Continue and fader clicks are re-raised
 * as C# events, each only when subscribed. The continue button's RectTransform is exposed for
 * callers that need its on-screen position.
 */
using System;
using UnityEngine;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.Reward;

namespace Modules.App.View.UI.Popups
{
    public class PurchaseSuccessPopup : UIPopupView
    {
        #region Public typedef

        public event Action FaderButtonClicked;
        public event Action ContinueButtonClicked;

        #endregion

        #region Inspector variables

        [SerializeField] private ResourceItemsPanel _purchaseItemsPanel = null;
        [SerializeField] private RectTransform _continueButtonRect = null;

        #endregion

        #region Properties

        /// <summary>
        /// Gives outside code the continue button's RectTransform, for example to position
        /// something relative to the button.
        /// </summary>
        public RectTransform ContinueButtonRect { get { return _continueButtonRect; } }

        #endregion
        #region Public methods

        /// <summary>
        /// Returns the panel's new ResourceItem so the caller can adjust it further.
        /// </summary>
        public ResourceItem AddResourcePanelItem(string resourceID, Sprite icon, int amount)
        {
            return _purchaseItemsPanel.AddPanelItem(resourceID, icon, amount);
        }

        /// <summary>
        /// Unlike PowerupPurchasePopup.Setup, nothing here resets the panel on its own, so callers
        /// call this before adding items for a new purchase.
        /// </summary>
        public void ResetAllItems()
        {
            _purchaseItemsPanel.ResetAllItems();
        }

        public void RemoveResourcePanelItem(string resourceID)
        {
            _purchaseItemsPanel.RemovePanelItem(resourceID);
        }

        public void SetResourceItemIcon(string resourceID, Sprite icon)
        {
            _purchaseItemsPanel.SetResourceItemIcon(resourceID, icon);
        }

        /// <summary>
        /// Looks the item up by the same resourceID that was used when it was added.
        /// </summary>
        public void SetResourceItemAmount(string resourceID, int amount)
        {
            _purchaseItemsPanel.SetResourceItemAmount(resourceID, amount);
        }

        /// <summary>
        /// Public entry point for the continue button, which raises ContinueButtonClicked.
        /// </summary>
        public void OnContinueButtonClicked()
        {
            OnContinueClicked();
        }

        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        #endregion
        #region Private methods

        private void OnContinueClicked()
        {
            if (ContinueButtonClicked != null)
            {
                ContinueButtonClicked();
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
