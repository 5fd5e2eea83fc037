/*
 * A plain popup with close, OK and fader entry points, each of which raises its own parameterless
 * event, so the owner decides what each click does. The null checks skip raising an event that has
 * no subscribers, which would otherwise throw.
 */
namespace Modules.App.View.UI.Popups
{
    using Modules.App.View.UI.Base;

    public class VideoAdvertisementNoOffersPopup : UIPopupView
    {
        public event System.Action CloseButtonClicked;

        public event System.Action FaderButtonClicked;

        public event System.Action OkButtonClicked;

        public void OnCloseButtonClicked ()
        {
            this.OnCloseClicked ();
        }

        /// <summary>
        /// OK and close raise separate events, so a subscriber can treat them differently even
        /// though neither carries any data.
        /// </summary>
        public void OnOkButtonClicked ()
        {
            this.OnOkClicked ();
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
