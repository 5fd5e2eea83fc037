/*
 * Shows an out-of-moves popup with the number of extra moves offered and their price. It re-raises
 * close, fader and play-on clicks as C# events, each only when subscribed. Both numbers are
 * clamped at zero before they are shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Popups
{
    public class OutOfMovesPopup : UIPopupView
    {
        #region Public typedef

        public event Action CloseButtonClicked;
        public event Action FaderButtonClicked;
        public event Action PlayOnButtonClicked;

        #endregion

        #region Inspector variables

        [SerializeField] private Text _additionalMovesAmountText = null;
        [SerializeField] private Text _additionalMovesPriceText = null;

        #endregion



        #region Public methods

        /// <summary>
        /// Negative amounts are shown as 0. For example, -3 shows "0" and 5 shows "5".
        /// </summary>
        public void SetAdditionalMovesCount(int amount)
        {
            _additionalMovesAmountText.text = (amount < 0 ? 0 : amount).ToString();
        }

        /// <summary>
        /// Clamped in the same way as the amount, so a price of -10 shows "0".
        /// </summary>
        public void SetAdditionalMovesPrice(int price)
        {
            _additionalMovesPriceText.text = (price < 0 ? 0 : price).ToString();
        }

        public void OnCloseButtonClicked()
        {
            OnCloseClicked();
        }

        /// <summary>
        /// Public entry point for the play-on button, which raises PlayOnButtonClicked.
        /// </summary>
        public void OnPlayOnButtonClicked()
        {
            OnPlayOnClicked();
        }

        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        #endregion
        #region Private methods

        private void OnCloseClicked()
        {
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked();
            }
        }

        private void OnPlayOnClicked()
        {
            if (PlayOnButtonClicked != null)
            {
                PlayOnButtonClicked();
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
