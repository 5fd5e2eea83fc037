/*
 * Renders one shop offer (coin amount, optional bonus coins, price and buy button) and reports a
 * buy click as an event carrying its product ID. The Setup overloads differ in two ways: whether
 * they also set the ID, and whether the price comes as a number plus currency or as a ready-made
 * string. The overloads without an ID keep the current one, which lets a panel refill an item it
 * already tracks. A click runs OnBuyItemButtonClicked, which raises BuyItemButtonClicked with
 * _productID.
 */
using System;
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.Shop
{
    public class ShopItem : UIPanelView
    {
        #region Inspector Variables

        [SerializeField] private Image _iconImage;
        [SerializeField] private Text _coinsAmountText;
        [SerializeField] private Text _freeCoinsAmountText;

        [SerializeField] private Text _priceText;

        [SerializeField] private Button _buyButton;

        #endregion
        

        #region Private variables

        /// <summary>
        /// Stored by SetType and sent with every buy click; it stays null until set.
        /// </summary>
        private string _productID;

        public event Action<string> BuyItemButtonClicked;
        #endregion


        #region Public properties

        public string ProductID => _productID;
        #endregion


        #region Public methods

        #region Setup
        
        public void Setup(string productID, Sprite iconSprite, int coinsAmount, int freeCoinsAmount, float price,
            string currency)
        {
            SetType(productID);
            SetIcon(iconSprite);
            SetCoinsAmount(coinsAmount);
            SetFreeCoinsAmount(freeCoinsAmount);
            SetPrice(price, currency);
        }

        /// <summary>
        /// Leaves _productID untouched, for an item already registered under an ID.
        /// </summary>
        public void Setup(Sprite iconSprite, int coinsAmount, int freeCoinsAmount, float price,
            string currency)
        {
            SetIcon(iconSprite);
            SetCoinsAmount(coinsAmount);
            SetFreeCoinsAmount(freeCoinsAmount);
            SetPrice(price, currency);
        }
        
        public void Setup(string productID, Sprite iconSprite, int coinsAmount, int freeCoinsAmount, string fullPriceString)
        {
            SetType(productID);
            SetIcon(iconSprite);
            SetCoinsAmount(coinsAmount);
            SetFreeCoinsAmount(freeCoinsAmount);
            SetPrice(fullPriceString);
        }

        public void Setup(Sprite iconSprite, int coinsAmount, int freeCoinsAmount, string fullPriceString)
        {
            SetIcon(iconSprite);
            SetCoinsAmount(coinsAmount);
            SetFreeCoinsAmount(freeCoinsAmount);
            SetPrice(fullPriceString);
        }

        #endregion


        #region Set methods

        public void SetType(string productID)
        {
            _productID = productID;
        }

        public void SetIcon(Sprite sprite)
        {
            _iconImage.sprite = sprite;
        }

        public void SetBuyButtonInteractable(bool isInteractable)
        {
            _buyButton.interactable = isInteractable;
        }

        public void SetCoinsAmount(int amount)
        {
            // Negative amounts display as zero, so -5 shows "0" and 120 shows "120".
            _coinsAmountText.text = (amount < 0 ? 0 : amount).ToString();
        }

        public void SetFreeCoinsAmount(int amount)
        {
            // The text is written only for positive amounts. Otherwise the whole parent group is
            // hidden, so an older value may remain in the hidden label.
            if (amount > 0)
            {
                _freeCoinsAmountText.text = $"+{amount}";
            }

            _freeCoinsAmountText.transform.parent.gameObject.SetActive(amount > 0);
        }
        
        public void SetPrice(float price, string currency)
        {
            // Shows the currency, a space, then the price, with negative prices shown as 0. The
            // number uses default float-to-string formatting.
            _priceText.text = $"{currency} {(price < 0f ? 0 : price)}";
        }

        public void SetPrice(string fullPriceString)
        {
            _priceText.text = fullPriceString;
        }

        #endregion

        #endregion


        #region Event methods

        #region Input events

        /// <summary>
        /// Relays to OnBuyItemClicked, which does nothing when no handler is subscribed.
        /// </summary>
        public void OnBuyItemButtonClicked()
        {
            OnBuyItemClicked();
        }

        #endregion


        #region Private methods

        private void OnBuyItemClicked()
        {
            BuyItemButtonClicked?.Invoke(_productID);
        }

        #endregion

        #endregion
    }
}
