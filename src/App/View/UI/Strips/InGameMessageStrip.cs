/*
 * A strip-style popup that shows a title and a message and passes fader clicks on as an event. It
 * also stores a strip type set by the caller and exposes it for reading. The type changes nothing
 * in the displayed text, so it only matters to callers that read MessageStripType back.
 */
namespace Modules.App.View.UI.Strips
{
    using Modules.App.View.UI.Base;
    using UnityEngine;
    using UnityEngine.UI;

    public class InGameMessageStrip : UIPopupView
    {
        [SerializeField]
        private Text _titleText;

        [SerializeField]
        private Text _messageText;

        public event System.Action FaderButtonClicked;

        public InGameMessageStripType MessageStripType {
            get {
                return this._messageStripType;
            }
        }

        /// <summary>
        /// Keeps the enum's default value until SetType is called.
        /// </summary>
        private InGameMessageStripType _messageStripType;

        public void SetType (InGameMessageStripType type)
        {
            this._messageStripType = type;
        }

        public void Setup (string title, string message)
        {
            this.SetTitleText (title);
            this.SetMessageText (message);
        }

        public void SetTitleText (string title)
        {
            this._titleText.text = title;
        }

        public void SetMessageText (string message)
        {
            this._messageText.text = message;
        }

        public void OnFaderButtonClicked ()
        {
            this.OnFaderClicked ();
        }

        private void OnFaderClicked ()
        {
            if (this.FaderButtonClicked != null) {
                this.FaderButtonClicked ();
            }
        }
    }
}
