/*
 * Shows the one button that fits the popup state: play before a level, next after a win, retry
 * after a loss. It also displays a lives count. The public handlers raise the matching
 * PlayButtonClicked, NextButtonClicked or RetryButtonClicked event, and do nothing when that event
 * has no subscribers.
 */
using Modules.App.View.UI.Popups;
using System;
using UnityEngine;
using UnityEngine.UI;

using Modules.App.View.UI.Base;

namespace Modules.App.View.UI.Panels.PopupsPanels
{
    public class ButtonsPanel : UIViewBase
    {
        [SerializeField] Button _playButton;
        [SerializeField] Button _nextButton;
        [SerializeField] Button _retryButton;
        [SerializeField] Text _lifesCountText;

        public event Action PlayButtonClicked;
        public event Action NextButtonClicked;
        public event Action RetryButtonClicked;

        public void Setup(LevelTargetPopupType targetLevelPopupType)
        {
            // A type outside these three cases leaves every button as it was.
            switch (targetLevelPopupType)
            {
                case LevelTargetPopupType.PreLevel:
                    _playButton.gameObject.SetActive(true);
                    _nextButton.gameObject.SetActive(false);
                    _retryButton.gameObject.SetActive(false);
                    break;
                case LevelTargetPopupType.AfterLevelWin:
                    _playButton.gameObject.SetActive(false);
                    _nextButton.gameObject.SetActive(true);
                    _retryButton.gameObject.SetActive(false);
                    break;
                case LevelTargetPopupType.AfterLevelLose:
                    _playButton.gameObject.SetActive(false);
                    _nextButton.gameObject.SetActive(false);
                    _retryButton.gameObject.SetActive(true);
                    break;
            }
        }

        public void SetLifesCountText(int count)
        {
            // Negative counts are shown as zero: -2 gives "0", while 3 gives "3".
            _lifesCountText.text = (count < 0 ? 0 : count).ToString();
        }

        /// <summary>
        /// Public parameterless entry point; it calls the private raiser, which checks for
        /// subscribers.
        /// </summary>
        public void OnPlayButtonClicked()
        {
            OnPlayClicked();
        }

        public void OnNextButtonClicked()
        {
            OnNextClicked();
        }

        public void OnRetryButtonClicked()
        {
            OnRetryClicked();
        }

        /// <summary>
        /// With no handler attached, a press does nothing.
        /// </summary>
        private void OnPlayClicked()
        {
            if (PlayButtonClicked != null)
            {
                PlayButtonClicked();
            }
        }

        private void OnNextClicked()
        {
            if (NextButtonClicked != null)
            {
                NextButtonClicked();
            }
        }

        private void OnRetryClicked()
        {
            if (RetryButtonClicked != null)
            {
                RetryButtonClicked();
            }
        }
    }
}
