/*
 * Shows a rate-us popup with close, fader, rate and never buttons. Each click comes in through a
 * public method and is re-raised as the matching C# event, only when a subscriber exists; the
 * popup holds no state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.App.View.UI.Base;
using Modules.App.View.UI.Panels.PopupsPanels.Reward;

namespace Modules.App.View.UI.Popups
{
    public class RateUsPopup : UIPopupView
    {
        #region Public typedef

        public event Action CloseButtonClicked;
        public event Action FaderButtonClicked;
        public event Action RateUsButtonClicked;
        /// <summary>
        /// Raised by the never button, as a separate event from CloseButtonClicked.
        /// </summary>
        public event Action NeverButtonClicked;

        #endregion



        #region Public methods

        public void OnCloseButtonClicked()
        {
            OnCloseClicked();
        }

        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        /// <summary>
        /// Public entry point for the rate-us button, which raises RateUsButtonClicked.
        /// </summary>
        public void OnRateUsButtonClicked()
        {
            OnRateUsClicked();
        }

        /// <summary>
        /// Public entry point for the never button, which raises NeverButtonClicked.
        /// </summary>
        public void OnNeverButtonClicked()
        {
            OnNeverClicked();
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

        private void OnFaderClicked()
        {
            if (FaderButtonClicked != null)
            {
                FaderButtonClicked();
            }
        }

        private void OnRateUsClicked()
        {
            if (RateUsButtonClicked != null)
            {
                RateUsButtonClicked();
            }
        }

        private void OnNeverClicked()
        {
            if (NeverButtonClicked != null)
            {
                NeverButtonClicked();
            }
        }

        #endregion
    }
}
