/*
 * Shows a popup with a title, a message and a connect button, and reports close, fader and connect
 * clicks to subscribers as events. The caller fills the texts and sets a popup type. The connect
 * event passes that stored type back, so one handler can tell which variant of the popup was
 * confirmed.
 */
namespace Modules.App.View.UI.Popups
{
    using Modules.App.View.UI.Base;
    using UnityEngine;
    using UnityEngine.UI;

    public class LanmezaConnectPopup : UIPopupView
    {
        [SerializeField]
        private Text _titleText;

        [SerializeField]
        private Text _messageText;

        [SerializeField]
        private Text _connectButtonText;

        public event System.Action CloseButtonClicked;

        public event System.Action FaderButtonClicked;

        public event System.Action<LanmezaConnectPopupType> ConnectButtonClicked;

        public LanmezaConnectPopupType LanmezaConnectPopupType {
            get {
                return this._lanmezaConnectPopupType;
            }
        }

        /// <summary>
        /// Keeps the enum's default value until SetType is called, and that default is what
        /// ConnectButtonClicked passes if SetType is never called.
        /// </summary>
        private LanmezaConnectPopupType _lanmezaConnectPopupType;

        public void SetType (LanmezaConnectPopupType lanmezaConnectPopupType)
        {
            this._lanmezaConnectPopupType = lanmezaConnectPopupType;
        }

        public void SetTitle (string titleText)
        {
            this._titleText.text = titleText;
        }

        public void SetMessage (string messageText)
        {
            this._messageText.text = messageText;
        }

        public void SetConnectButtonText (string connectButtonText)
        {
            this._connectButtonText.text = connectButtonText;
        }

        public void OnCloseButtonClicked ()
        {
            this.OnCloseClicked ();
        }

        public void OnFaderButtonClicked ()
        {
            this.OnFaderClicked ();
        }

        public void OnConnectButtonClicked ()
        {
            this.OnConnectClicked ();
        }

        /// <summary>
        /// The null check skips raising the event when nobody has subscribed, since invoking a null
        /// delegate would throw; each relay below uses the same guard.
        /// </summary>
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
        /// Reads the type at click time, so a SetType call made while the popup is open changes
        /// what the next connect click reports.
        /// </summary>
        private void OnConnectClicked ()
        {
            if (this.ConnectButtonClicked != null) {
                this.ConnectButtonClicked (this._lanmezaConnectPopupType);
            }
        }
    }
}
