/*
 * Manages a list of ShopItem views under one container and merges their buy clicks into its own
 * BuyItemButtonClicked event, so subscribers hear a single event whichever item was pressed. Items
 * come from the inspector list or from AddShopItem. Initialize subscribes to every listed item and
 * Release unsubscribes; items added after initialization are subscribed as they are added. Removal
 * unsubscribes each item before destroying it.
 */
using System;
using System.Collections.Generic;
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.Shop
{
    public class ShopItemsPanel : UIPanelView
    {
        #region Inspector Variables

        /// <summary>
        /// Holds both inspector-assigned and runtime-added items; subscription, lookup and removal
        /// all iterate this list.
        /// </summary>
        [SerializeField] private List<ShopItem> _shopItems;

        [SerializeField] private ShopItem _shopItemPrefab;
        [SerializeField] private RectTransform _shopItemConteiner;

        /// <summary>
        /// Raised with the clicked item's product ID, forwarded from that item's own event.
        /// </summary>
        public event Action<string> BuyItemButtonClicked;

        #endregion


        protected override void Initialize()
        {
            base.Initialize();
            foreach (var item in _shopItems)
            {
                item.BuyItemButtonClicked += OnBuyItemClicked;
            }
        }

        protected override void Release()
        {
            foreach (var item in _shopItems)
            {
                item.BuyItemButtonClicked -= OnBuyItemClicked;
            }
            base.Release();
        }

        #region Public methods

        public ShopItem AddShopItem(string productID, Sprite iconSprite, int coinsAmount, int freeCoinsAmount,
            float price, string currency)
        {
            ShopItem newPanelItem = Instantiate(_shopItemPrefab);
            newPanelItem.Setup(productID, iconSprite, coinsAmount, freeCoinsAmount, price, currency);
            newPanelItem.transform.SetParent(_shopItemConteiner.transform, false);

            // Before initialization the item is only listed, since Initialize subscribes every
            // listed item; subscribing here as well would then deliver each click twice.
            if (_isInitialized)
            {
                newPanelItem.BuyItemButtonClicked += OnBuyItemClicked;
            }

            _shopItems.Add(newPanelItem);

            return newPanelItem;
        }
        
        /// <summary>
        /// Same flow as the overload above, but the price is shown as a preformatted string.
        /// </summary>
        public ShopItem AddShopItem(string productID, Sprite iconSprite, int coinsAmount, int freeCoinsAmount,
            string fullPriceString)
        {
            ShopItem newPanelItem = Instantiate(_shopItemPrefab);
            newPanelItem.Setup(productID, iconSprite, coinsAmount, freeCoinsAmount, fullPriceString);
            newPanelItem.transform.SetParent(_shopItemConteiner.transform, false);

            if (_isInitialized)
            {
                newPanelItem.BuyItemButtonClicked += OnBuyItemClicked;
            }
            _shopItems.Add(newPanelItem);

            return newPanelItem;
        }

        public void ResetAllItems()
        {
            if (_shopItems == null || _shopItems.Count == 0)
            {
                return;
            }

            for (int i = 0; i < _shopItems.Count; i++)
            {
                // Each item is detached from the panel's handler before it is destroyed, mirroring
                // what Release does.
                _shopItems[i].BuyItemButtonClicked -= OnBuyItemClicked;
                Destroy(_shopItems[i].gameObject);
            }

            _shopItems.Clear();
        }

        public void RemovePanelItem(string productID)
        {
            var currentItem = GetPanelItem(productID);
            if (currentItem != default)
            {
                // The index is taken before Destroy, and RemoveAt then drops only this first match
                // even if IDs repeat.
                var itemIndex = _shopItems.IndexOf(currentItem);
                currentItem.BuyItemButtonClicked -= OnBuyItemClicked;
                Destroy(currentItem.gameObject);
                if (itemIndex >= 0)
                {
                    _shopItems.RemoveAt(itemIndex);
                }
            }
        }

        public ShopItem GetPanelItem(string productID)
        {
            // Returns the first item whose ProductID equals productID, or null when none matches.
            return _shopItems.Find((item =>
            {
                return item.ProductID == productID;
            }));
        }

        #region Set methods

        public void SetShopItemBuyButtonInteractable(string productID, bool isInteractable)
        {
            var shopItem = GetPanelItem(productID);
            // Assumes an item with this ID exists, because the lookup result is used without a
            // null check, as in the per-item setters below.
            shopItem.SetBuyButtonInteractable(isInteractable);
        }

        public void SetAllBuyButtonsInteractable(bool isInteractable)
        {
            foreach (var shopItem in _shopItems)
            {
                shopItem.SetBuyButtonInteractable(isInteractable);
            }
        }
        
        /// <summary>
        /// Refills an existing item through the ID-less Setup overload, so the item keeps its
        /// product ID and its place in the list.
        /// </summary>
        public void SetupShopItem(string productID, Sprite iconSprite, int coinsAmount, int freeCoinsAmount, float price,
            string currency)
        {
            var shopItem = GetPanelItem(productID);
            shopItem.Setup(iconSprite, coinsAmount, freeCoinsAmount, price,
                currency);
        }
        
        public void SetShopItemIcon(string productID, Sprite sprite)
        {
            var shopItem = GetPanelItem(productID);
            shopItem.SetIcon(sprite);
        }

        public void SetShopItemCoinsAmount(string productID, int amount)
        {
            var shopItem = GetPanelItem(productID);
            shopItem.SetCoinsAmount(amount);
        }

        public void SetShopItemFreeCoinsAmount(string productID, int amount)
        {
            var shopItem = GetPanelItem(productID);
            shopItem.SetFreeCoinsAmount(amount);
        }

        public void SetShopItemPrice(string productID, float price, string currency)
        {
            var shopItem = GetPanelItem(productID);
            shopItem.SetPrice(price, currency);
        }
        #endregion

        #endregion


        #region Private voids

        /// <summary>
        /// Relays an item's click; nothing happens when no one has subscribed to the panel event.
        /// </summary>
        private void OnBuyItemClicked(string productID)
        {
            BuyItemButtonClicked?.Invoke(productID);
        }

        #endregion
    }
}
