/*
 * Shows a purchase-failed popup with an okay button and a fader. Each click is re-raised as a C#
 * event only when it has a subscriber.
 */
using System;
using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Popups
{
    public class PurchaseFailedPopup : UIPopupView
    {
        #region Public typedef

        /// <summary>
        /// Raised from OnOkayButtonClicked through OnOkayClicked.
        /// </summary>
        public event Action OkayButtonClicked;
        public event Action FaderButtonClicked;

        #endregion



        #region Public methods

        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        /// <summary>
        /// Public entry point for the okay button.
        /// </summary>
        public void OnOkayButtonClicked()
        {
            OnOkayClicked();
        }

        #endregion
        #region Private methods

        private void OnFaderClicked()
        {
            if (FaderButtonClicked != null)
            {
                FaderButtonClicked();
            }
        }

        private void OnOkayClicked()
        {
            if (OkayButtonClicked != null)
            {
                OkayButtonClicked();
            }
        }

        #endregion
    }
}
