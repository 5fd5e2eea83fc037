namespace Modules.App.View.UI.Windows
{
    using System;
    using Base;
    using Panels;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The lobby window.
    /// </summary>
    public class LobbyWindow : UIWindowView
    {
        #region Exposed to Inspector

        /// <summary>
        /// The message counter text.
        /// </summary>
        [SerializeField]
        private Text _mailCounterText;

        /// <summary>
        /// The social panel.
        /// </summary>
        [SerializeField]
        private RectTransform _socialPanel;

        /// <summary>
        /// The settings panel.
        /// </summary>
        [SerializeField]
        private SettingsPanel _settingsPanel;

        #endregion

        #region Data

        /// <summary>
        /// Backing delegates for the three lobby button events. Each stays null until a handler
        /// subscribes.
        /// </summary>
        private Action _messageButtonClicked;
        private Action _socialPointsButtonClicked;
        private Action _dailyBonusButtonClicked;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when message button clicked.
        /// </summary>
        public event Action MessageButtonClicked
        {
            // Explicit accessors keep the delegate private, so only the matching private
            // On...Clicked method can raise it.
            add { _messageButtonClicked += value; }
            remove { _messageButtonClicked -= value; }
        }

        /// <summary>
        /// Occurs when social points button clicked.
        /// </summary>
        public event Action SocialPointsButtonClicked
        {
            add { _socialPointsButtonClicked += value; }
            remove { _socialPointsButtonClicked -= value; }
        }

        /// <summary>
        /// Occurs when daily bonus button clicked.
        /// </summary>
        public event Action DailyBonusButtonClicked
        {
            add { _dailyBonusButtonClicked += value; }
            remove { _dailyBonusButtonClicked -= value; }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the settings panel.
        /// </summary>
        /// <value>The settings panel.</value>
        public SettingsPanel SettingsPanel
        {
            get { return _settingsPanel; }
        }

        #endregion

        /// <summary>
        /// Sets the social panel active.
        /// </summary>
        /// <param name="isActive">If set to <c>true</c> is active.</param>
        public void SetSocialPanelActive(bool isActive)
        {
            // Toggles the whole social panel GameObject. While it is inactive, its children and
            // their buttons get no input.
            _socialPanel.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Sets the settings panel active.
        /// </summary>
        /// <param name="isActive">If set to <c>true</c> is active.</param>
        public void SetSettingsPanelActive(bool isActive)
        {
            // Goes through the panel's own SetVisible instead of SetActive, so the panel keeps
            // control over how it shows and hides.
            _settingsPanel.SetVisible(isActive);
        }

        /// <summary>
        /// Sets the messages count.
        /// </summary>
        /// <param name="count">Count.</param>
        public void SetMessagesCount(int count)
        {
            // A count of zero or less clears the text so no badge shows. For example, 0 gives ""
            // and 3 gives "3".
            _mailCounterText.text = count <= 0 ? string.Empty : count.ToString();
        }

        /// <summary>
        /// Hides the settings panel.
        /// </summary>
        public void HideSettingsPanel()
        {
            _settingsPanel.HideSettingsPanel();
        }

        /// <summary>
        /// Shows the settings panel.
        /// </summary>
        public void ShowSettingsPanel()
        {
            _settingsPanel.ShowSettingsPanel();
        }

        /// <summary>
        /// Setups the settings panel.
        /// </summary>
        /// <param name="type">Type.</param>
        public void SetupSettingsPanel(SettingsPanelType type)
        {
            _settingsPanel.Setup(type);
        }

        /// <summary>
        /// Raises the button message clicked event.
        /// </summary>
        public void OnButtonMessageClicked()
        {
            // Public entry point for the message button, meant to be bound in the inspector. It
            // forwards to the private raiser.
            OnMessageClicked();
        }

        /// <summary>
        /// Raises the button social points clicked event.
        /// </summary>
        public void OnButtonSocialPointsClicked()
        {
            OnSocialPointsClicked();
        }

        /// <summary>
        /// Raises the button daily bonus clicked event.
        /// </summary>
        public void OnButtonDailyBonusClicked()
        {
            OnDailyBonusClicked();
        }

        /// <summary>
        /// Does nothing when no handler is subscribed. Handlers run in the order they subscribed.
        /// </summary>
        private void OnMessageClicked()
        {
            if (_messageButtonClicked != null)
                _messageButtonClicked();
        }

        private void OnSocialPointsClicked()
        {
            if (_socialPointsButtonClicked != null)
                _socialPointsButtonClicked();
        }

        private void OnDailyBonusClicked()
        {
            if (_dailyBonusButtonClicked != null)
                _dailyBonusButtonClicked();
        }
    }
}
