namespace Modules.App.View.UI.Windows
{
    using System;
    using Base;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The menu window.
    /// </summary>
    public class MenuWindow : UIWindowView
    {
        #region Exposed to Inspector

        /// <summary>
        /// The buttons panel.
        /// </summary>
        [SerializeField]
        private RectTransform _buttonsPanel;

        /// <summary>
        /// The loading panel.
        /// </summary>
        [SerializeField]
        private RectTransform _loadingPanel;

        /// <summary>
        /// The loading hint text.
        /// </summary>
        [SerializeField]
        private Text _loadingHintText;

        /// <summary>
        /// The progress bar slider.
        /// </summary>
        [SerializeField]
        private Slider _progressBarSlider;

        /// <summary>
        /// The hint panel text.
        /// </summary>
        [SerializeField]
        private Text _hintPanelText;

        #endregion

        #region Data

        /// <summary>
        /// The last type given to Setup. SetWindowType alone changes the panels but leaves this
        /// value as it was.
        /// </summary>
        private MenuWindowType _menuWindowType;
        /// <summary>
        /// Backing delegates for the login and guest events. Each stays null until a handler
        /// subscribes.
        /// </summary>
        private Action _connectButtonClicked;
        private Action _playGuestButtonClicked;

        #endregion

        #region Events

        /// <summary>
        /// Ons the connect button clicked.
        /// </summary>
        public event Action ConnectButtonClicked
        {
            add { _connectButtonClicked += value; }
            remove { _connectButtonClicked -= value; }
        }

        /// <summary>
        /// Ons the play guest button clicked.
        /// </summary>
        public event Action PlayGuestButtonClicked
        {
            add { _playGuestButtonClicked += value; }
            remove { _playGuestButtonClicked -= value; }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the type of the get menu window.
        /// </summary>
        /// <value>The type of the get menu window.</value>
        public MenuWindowType GetMenuWindowType
        {
            get { return _menuWindowType; }
        }

        #endregion

        /// <summary>
        /// Setup the specified menuWindowType.
        /// </summary>
        /// <param name="menuWindowType">Menu window type.</param>
        public void Setup(MenuWindowType menuWindowType)
        {
            // Stores the type before switching panels so GetMenuWindowType matches what is on
            // screen.
            _menuWindowType = menuWindowType;

            SetWindowType(menuWindowType);
        }

        /// <summary>
        /// Sets the type of the window.
        /// </summary>
        /// <param name="menuWindowType">Menu window type.</param>
        public void SetWindowType(MenuWindowType menuWindowType)
        {
            // Only LoadingMenu shows the loading panel. Every other type shows the buttons panel,
            // and the two are never visible together.
            bool isLoading = menuWindowType == MenuWindowType.LoadingMenu;

            _loadingPanel.gameObject.SetActive(isLoading);
            _buttonsPanel.gameObject.SetActive(!isLoading);
        }

        /// <summary>
        /// Sets the loading hint text.
        /// </summary>
        /// <param name="text">Text.</param>
        public void SetLoadingHintText(string text)
        {
            // The hint text, slider and hint panel are optional in the inspector. When one is
            // unassigned, the call is skipped without error.
            if (_loadingHintText != null)
            {
                _loadingHintText.text = text;
            }
        }

        /// <summary>
        /// Sets the hint panel text.
        /// </summary>
        /// <param name="text">Text.</param>
        public void SetHintPanelText(string text)
        {
            if (_hintPanelText != null)
            {
                _hintPanelText.text = text;
            }
        }

        /// <summary>
        /// Sets the progress bar value.
        /// </summary>
        /// <param name="value">Value.</param>
        public void SetProgressBarValue(float value)
        {
            if (_progressBarSlider != null)
            {
                // Clamps the value to [0, 1] before assigning it. For example, -0.2 gives 0, 1.5
                // gives 1 and 0.4 stays 0.4. The slider's own range is not consulted, so it is
                // assumed to be 0 to 1.
                _progressBarSlider.value = value < 0 ? 0f : value > 1 ? 1f : value;
            }
        }

        /// <summary>
        /// Ons the play guest button click.
        /// </summary>
        public void OnPlayGuestButtonClick()
        {
            // Public entry point for the guest button, meant to be bound in the inspector.
            OnPlayGuestClicked();
        }

        /// <summary>
        /// Ons the connect button click.
        /// </summary>
        public void OnConnectButtonClick()
        {
            OnConnectClicked();
        }

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        private void OnPlayGuestClicked()
        {
            if (_playGuestButtonClicked != null)
                _playGuestButtonClicked();
        }

        private void OnConnectClicked()
        {
            if (_connectButtonClicked != null)
                _connectButtonClicked();
        }
    }
}
