/*
 * Shows a quit-level confirmation popup in one of two message layouts, chosen by a
 * QuitLevelPopupType. Setup stores the type and switches the message panels to match it.
 * SetLostLifesCount fills in the number of lives at stake. Play-on, fader and quit clicks are
 * re-raised as C# events, each only when subscribed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Popups
{
    public class QuitLevelPopup : UIPopupView
    {
        #region Public typedef

        public event Action PlayOnButtonClicked;
        public event Action FaderButtonClicked;
        public event Action QuitLevelButtonClicked;

        #endregion

        #region Inspector variables

        [SerializeField] private Text _lostLifesCount = null;
        [SerializeField] private RectTransform _loseLifeMessagePanel = null;
        [SerializeField] private RectTransform _dontLoseLifeMessagePanel = null;

        #endregion

        #region Private variables

        /// <summary>
        /// Set only by Setup. Until then it holds the enum's default value.
        /// </summary>
        private QuitLevelPopupType _quitLevelPopupType;

        #endregion

        #region Properties

        public QuitLevelPopupType QuitLevelPopupType { get { return _quitLevelPopupType; } }

        #endregion
        #region Public methods

        /// <summary>
        /// Each panel is active only when its type matches. For example, LoseLife shows the
        /// lose-life panel and hides the don't-lose-life panel; a value matching neither hides
        /// both.
        /// </summary>
        public void Setup(QuitLevelPopupType quitLevelPopupType)
        {
            _quitLevelPopupType = quitLevelPopupType;
            _loseLifeMessagePanel.gameObject.SetActive(_quitLevelPopupType == QuitLevelPopupType.LoseLife);
            _dontLoseLifeMessagePanel.gameObject.SetActive(_quitLevelPopupType == QuitLevelPopupType.DontLoseLife);
        }

        public void SetLostLifesCount(int count)
        {
            // Zero or negative counts blank the text. For example, 0 shows "" and 2 shows "2".
            _lostLifesCount.text = count <= 0 ? string.Empty : count.ToString();
        }

        public void OnPlayOnButtonClicked()
        {
            OnPlayOnClicked();
        }

        public void OnFaderButtonClicked()
        {
            OnFaderClicked();
        }

        /// <summary>
        /// Public entry point for the quit button. It raises QuitLevelButtonClicked.
        /// </summary>
        public void OnQuitGameButtonClicked()
        {
            OnQuitLevelClicked();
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

        private void OnQuitLevelClicked()
        {
            if (QuitLevelButtonClicked != null)
            {
                QuitLevelButtonClicked();
            }
        }

        #endregion
    }
}
