/*
 * Shows a no-connection popup that turns close, fader and try-again clicks into C# events, each
 * raised only when it has a subscriber. The caller can also lock the try-again button so that
 * repeated retries are not possible while one is in progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Popups
{
    public class NoInternetConnectionPopup : UIPopupView
    {
        #region Public typedef

        public event Action CloseButtonClicked;
        public event Action FaderButtonClicked;
        public event Action TryAgainButtonClicked;

        #endregion

        #region Inspector variables

        [SerializeField] private Button _tryAgainButton = null;

        #endregion



        #region Public methods

        /// <summary>
        /// Changes only the Button's interactable flag, so the button stays visible when locked but
        /// cannot be clicked.
        /// </summary>
        public void SetTryAgainButtonInteractable(bool isInteractable)
        {
            _tryAgainButton.interactable = isInteractable;
        }

        public void OnCloseButtonClicked()
        {
            OnCloseClicked();
        }

        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        /// <summary>
        /// Public entry point for the try-again button, which raises TryAgainButtonClicked.
        /// </summary>
        public void OnTryAgainButtonClicked()
        {
            OnTryAgainClicked();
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

        private void OnTryAgainClicked()
        {
            if (TryAgainButtonClicked != null)
            {
                TryAgainButtonClicked();
            }
        }

        #endregion
    }
}
