/*
 * Shows a quit-game confirmation popup that re-raises play-on, fader and quit clicks as C# events.
 * Each event is raised only when it has a subscriber; the popup holds no state of its own.
 */
using System;
using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Popups
{
    public class QuitGamePopup : UIPopupView
    {
        #region Public typedef

        public event Action PlayOnButtonClicked;
        public event Action FaderButtonClicked;
        public event Action QuitGameButtonClicked;

        #endregion



        #region Public methods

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

        /// <summary>
        /// Public entry point for the quit button, which raises QuitGameButtonClicked.
        /// </summary>
        public void OnQuitGameButtonClicked()
        {
            OnQuitGameClicked();
        }

        #endregion
        #region Private methods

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

        private void OnQuitGameClicked()
        {
            if (QuitGameButtonClicked != null)
            {
                QuitGameButtonClicked();
            }
        }

        #endregion
    }
}
