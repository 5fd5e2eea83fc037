/*
 * Shows an amount in _lifesAmountText and passes close, OK and fader clicks on as separate
 * parameterless events.
 */
namespace Modules.App.View.UI.Popups
{
    using Modules.App.View.UI.Base;
    using UnityEngine;
    using UnityEngine.UI;

    public class VideoAdvertisementSuccessPopup : UIPopupView
    {
        [SerializeField]
        private Text _lifesAmountText;

        public event System.Action CloseButtonClicked;

        public event System.Action FaderButtonClicked;

        public event System.Action OkButtonClicked;

        public void SetLifesAmount (int amount)
        {
            // Negative amounts are clamped to zero before being turned into text: an amount of -3
            // shows as 0, and 5 shows as 5.
            this._lifesAmountText.text = (amount < 0 ? 0 : amount).ToString ();
        }

        public void OnCloseButtonClicked ()
        {
            this.OnCloseClicked ();
        }

        public void OnOkButtonClicked ()
        {
            this.OnOkClicked ();
        }

        public void OnFaderButtonClicked ()
        {
            this.OnFaderClicked ();
        }

        /// <summary>
        /// The null check skips raising the event when nothing is subscribed, since invoking a null
        /// event would throw; the OK and fader relays use the same guard.
        /// </summary>
        private void OnCloseClicked ()
        {
            if (this.CloseButtonClicked != null) {
                this.CloseButtonClicked ();
            }
        }

        private void OnOkClicked ()
        {
            if (this.OkButtonClicked != null) {
                this.OkButtonClicked ();
            }
        }

        private void OnFaderClicked ()
        {
            if (this.FaderButtonClicked != null) {
                this.FaderButtonClicked ();
            }
        }
    }
}
