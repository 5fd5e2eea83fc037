namespace Modules.App.View.UI.Panels
{
    using Modules.App.View.UI.Base;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Header readouts for lives, coins and social points, with buttons that raise events for
    /// outside code to handle.
    /// </summary>
    public class ResourcesPanel : UIPanelView
    {
        /// <summary>
        /// The empty default delegates allow the events to be raised without a null check when
        /// nothing is subscribed.
        /// </summary>
        public event Action AddLifesButtonClicked = delegate { };
        public event Action AddCoinsButtonClicked = delegate { };
        public event Action AddSocialPointsButtonClicked = delegate { };
        public event Action CoinsIconClicked = delegate { };

        [SerializeField]
        private Button _addLifesButton = null;
        [SerializeField]
        private Text _lifesCountText = null;
        [SerializeField]
        private Text _nextLifeRestoringTimerText = null;
        [SerializeField]
        private Text _coinsCountText = null;
        [SerializeField]
        private Text _socialPointsCountText = null;
        [SerializeField]
        private RectTransform _lifesPanel = null;
        [SerializeField]
        private RectTransform _coinsPanel = null;
        [SerializeField]
        private RectTransform _socialPointsPanel = null;
        /// <summary>
        /// Wrapper for enable or disable the lifes panel
        /// </summary>
        public void SetLifesPanelActive(bool isActive)
        {
            _lifesPanel.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Wrapper for enable or disable the coins panel
        /// </summary>
        public void SetCoinsPanelActive(bool isActive)
        {
            _coinsPanel.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Wrapper for enable or disable the social points panel
        /// </summary>
        public void SetSocialPointsPanelActive(bool isActive)
        {
            _socialPointsPanel.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Setup panels, what's need to be displayed
        /// </summary>
        public void SetupPanels(bool isLifesPanelActive, bool isCoinsPanelActive, bool isSocialPointsPanelActive)
        {
            SetLifesPanelActive(isLifesPanelActive);
            SetCoinsPanelActive(isCoinsPanelActive);
            SetSocialPointsPanelActive(isSocialPointsPanelActive);
        }

        /// <summary>
        /// Displays the count of lifes
        /// </summary>
        public void SetLifesCount(int count)
        {
            // Negative counts are shown as 0.
            _lifesCountText.text = (count < 0 ? 0 : count).ToString();
        }

        /// <summary>
        /// Setup the timer for a next life restoring
        /// </summary>
        public void SetNextLifeRestoringTime(string timer)
        {
            _nextLifeRestoringTimerText.text = timer;
        }

        /// <summary>
        /// Displays the count of coins
        /// </summary>
        public void SetCoinsCount(int count)
        {
            _coinsCountText.text = (count < 0 ? 0 : count).ToString();
        }

        /// <summary>
        /// Displays the count of social points
        /// </summary>
        public void SetSocialPointsCount(int count)
        {
            _socialPointsCountText.text = (count < 0 ? 0 : count).ToString();
        }

        /// <summary>
        /// Sets the enable for add lifes button
        /// </summary>
        public void SetAddLifesButtonEnable(bool enable)
        {
            _addLifesButton.interactable = enable;
        }

        /// <summary>
        /// Add Lifes Button click invoker
        /// </summary>
        public void OnAddLifesButtonClicked()
        {
            OnAddLifesClicked();
        }

        /// <summary>
        /// Add Coins Button click invoker
        /// </summary>
        public void OnAddCoinsButtonClicked()
        {
            OnAddCoinsClicked();
        }

        /// <summary>
        /// Add Social Points Button click invoker
        /// </summary>
        public void OnAddSocialPointsButtonClicked()
        {
            OnAddSocialPointsClicked();
        }

        /// <summary>
        /// Coins Icon Button click invoker
        /// </summary>
        public void OnCoinsIconClicked()
        {
            OnCoinsClicked();
        }

        private void OnAddLifesClicked()
        {
            AddLifesButtonClicked();
        }

        private void OnAddCoinsClicked()
        {
            AddCoinsButtonClicked();
        }

        private void OnAddSocialPointsClicked()
        {
            AddSocialPointsButtonClicked();
        }

        /// <summary>
        /// Public, unlike the other private raisers, so it can be called directly as well as
        /// through OnCoinsIconClicked.
        /// </summary>
        public void OnCoinsClicked()
        {
            CoinsIconClicked();
        }
    }
}
