/*
 * Combines a shop items panel and a loading panel into one popup, and a stored type decides which
 * of them is visible. Callers set the type, then call Setup to show either the item list or the
 * loading placeholder. Item creation, removal and per-item changes go straight to the items panel,
 * keyed by product ID. Buy clicks from the panel are passed on as BuyItemButtonClicked with the
 * product ID, and close and fader clicks arrive through the public handlers.
 */
namespace Modules.App.View.UI.Popups
{
    using Modules.App.View.UI.Base;
    using Modules.App.View.UI.Panels.PopupsPanels.Shop;
    using UnityEngine;
    using UnityEngine.UI;

    public class ShopPopup : UIPopupView
    {
        [SerializeField]
        private ShopItemsPanel _shopItemsPanel;

        [SerializeField]
        private RectTransform _loadingPurchasesPanel;

        [SerializeField]
        private Button _closeButton;

        public event System.Action CloseButtonClicked;

        public event System.Action FaderButtonClicked;

        public event System.Action<string> BuyItemButtonClicked;

        /// <summary>
        /// Only Setup reads this, so a change made through SetType has no visible effect until
        /// Setup runs again.
        /// </summary>
        private ShopPopupType _shopPopupType;

        protected override void Initialize ()
        {
            base.Initialize ();

            // Paired with the removal in Release, so that after release the panel holds no
            // reference to this popup's handler.
            this._shopItemsPanel.BuyItemButtonClicked += this.OnBuyItemClicked;
        }

        protected override void Release ()
        {
            // Unsubscribes before calling base.Release, the mirror image of Initialize, which
            // subscribes after base.Initialize.
            this._shopItemsPanel.BuyItemButtonClicked -= this.OnBuyItemClicked;

            base.Release ();
        }

        public void SetType (ShopPopupType type)
        {
            this._shopPopupType = type;
        }

        public void Setup ()
        {
            // The two checks make the panels mutually exclusive: Ready shows only the items,
            // Loading shows only the loading panel, and a type that is neither hides both.
            this._shopItemsPanel.SetVisible (this._shopPopupType == ShopPopupType.Ready);
            this._loadingPurchasesPanel.gameObject.SetActive (this._shopPopupType == ShopPopupType.Loading);
        }

        /// <summary>
        /// This overload takes the price as a number plus a currency string, and the one below
        /// takes an already formatted price string. Both return the ShopItem the panel creates.
        /// </summary>
        public ShopItem AddShopItem (
            string productID,
            Sprite iconSprite,
            int coinsAmount,
            int freeCoinsAmount,
            float price,
            string currency)
        {
            return this._shopItemsPanel.AddShopItem (productID, iconSprite, coinsAmount, freeCoinsAmount, price, currency);
        }

        public ShopItem AddShopItem (
            string productID,
            Sprite iconSprite,
            int coinsAmount,
            int freeCoinsAmount,
            string fullPriceString)
        {
            return this._shopItemsPanel.AddShopItem (productID, iconSprite, coinsAmount, freeCoinsAmount, fullPriceString);
        }

        public void ResetAllItems ()
        {
            this._shopItemsPanel.ResetAllItems ();
        }

        public void RemoveShopItem (string productID)
        {
            this._shopItemsPanel.RemovePanelItem (productID);
        }

        public void SetShopItemBuyButtonInteractable (string productID, bool isInteractable)
        {
            this._shopItemsPanel.SetShopItemBuyButtonInteractable (productID, isInteractable);
        }

        /// <summary>
        /// Acts on every item at once, while SetShopItemBuyButtonInteractable acts on a single
        /// product ID.
        /// </summary>
        public void SetAllBuyButtonsInteractable (bool isInteractable)
        {
            _shopItemsPanel.SetAllBuyButtonsInteractable (isInteractable);
        }

        /// <summary>
        /// Sets the icon, both amounts and the numeric price for the item with this product ID in
        /// one call; the setters below each change one field.
        /// </summary>
        public void SetupShopItem (string productID, Sprite iconSprite, int coinsAmount, int freeCoinsAmount, float price, string currency)
        {
            this._shopItemsPanel.SetupShopItem (productID, iconSprite, coinsAmount, freeCoinsAmount, price, currency);
        }

        public void SetShopItemIcon (string productID, Sprite sprite)
        {
            this._shopItemsPanel.SetShopItemIcon (productID, sprite);
        }
        public void SetShopItemCoinsAmount (string productID, int amount)
        {
            this._shopItemsPanel.SetShopItemCoinsAmount (productID, amount);
        }

        public void SetShopItemFreeCoinsAmount (string productID, int amount)
        {
            this._shopItemsPanel.SetShopItemFreeCoinsAmount (productID, amount);
        }

        public void SetShopItemPrice (string productID, float price, string currency)
        {
            _shopItemsPanel.SetShopItemPrice (productID, price, currency);
        }

        public void OnCloseButtonClicked ()
        {
            this.OnCloseClicked ();
        }

        public void OnFaderButtonClicked ()
        {
            this.OnFaderClicked ();
        }

        private void OnCloseClicked ()
        {
            if (this.CloseButtonClicked != null) {
                this.CloseButtonClicked ();
            }
        }

        private void OnFaderClicked ()
        {
            if (this.FaderButtonClicked != null) {
                this.FaderButtonClicked ();
            }
        }

        /// <summary>
        /// Handler for the items panel's buy event. It passes the product ID through unchanged, and
        /// the null check stops it from raising an event that has no subscribers.
        /// </summary>
        private void OnBuyItemClicked (string productID)
        {
            if (this.BuyItemButtonClicked != null) {
                this.BuyItemButtonClicked (productID);
            }
        }
    }
}
