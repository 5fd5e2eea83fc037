namespace Modules.App.View.UI.Windows
{
    using System;
    using App.Data.Powerups;
    using Base;
    using Panels;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The in game window.
    /// </summary>
    public class InGameWindow : UIWindowView
    {
        #region Inspector

        /// <summary>
        /// The camera window.
        /// </summary>
        [SerializeField]
        private Camera _cameraWindow;

        /// <summary>
        /// The camera of game field.
        /// </summary>
        private Camera _gameFieldCamera;

        /// <summary>
        /// The canvas.
        /// </summary>
        [SerializeField]
        private Canvas _canvas;

        /// <summary>
        /// The game field rect transform.
        /// </summary>
        [SerializeField]
        private RectTransform _gameFieldRectTransform;

        /// <summary>
        /// The background header image.
        /// </summary>
        [SerializeField]
        private Image _backgroundHeaderImage;

        /// <summary>
        /// The background footer image.
        /// </summary>
        [SerializeField]
        private Image _backgroundFooterImage;

        /// <summary>
        /// The settings panel.
        /// </summary>
        [SerializeField]
        private SettingsPanel _settingsPanel;

        /// <summary>
        /// The powerup panel.
        /// </summary>
        [SerializeField]
        private PowerupPanel _powerupPanel;

        /// <summary>
        /// The progress panel.
        /// </summary>
        [SerializeField]
        private ProgressPanel _progressPanel;

        /// <summary>
        /// The goal panel.
        /// </summary>
        [SerializeField]
        private GoalPanel _goalPanel;

        /// <summary>
        /// The tutorial masker.
        /// </summary>
        [SerializeField]
        private GameObject _tutorialMasker;

        #endregion

        #region Data

        /// <summary>
        /// Backing delegate for RestartClicked; it stays null until a handler subscribes, so the
        /// raiser checks for null first.
        /// </summary>
        private Action _restartClicked;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when restart clicked.
        /// </summary>
        public event Action RestartClicked
        {
            // Explicit accessors keep the delegate private, so only this window can raise the
            // event, through OnReestartClicked.
            add { _restartClicked += value; }
            remove { _restartClicked -= value; }
        }

        #endregion

        /// <summary>
        /// Writes the enum's numeric value into the masker material's "_Ref" float, so the enum
        /// values must match the reference numbers the shader compares against. Renderer.material
        /// gives this renderer its own material instance, so other objects sharing the material
        /// stay unchanged.
        /// </summary>
        public void SetMaskerType(MaskerType maskerType)
        {
            _tutorialMasker.GetComponent<Renderer>().material.SetFloat("_Ref", (float) maskerType);
        }

        /// <summary>
        /// Showing the masker turns off the canvas GraphicRaycaster, so no UI element on this
        /// canvas gets clicks while the tutorial mask is up. Hiding it turns the raycaster back on,
        /// and the two calls must stay paired.
        /// </summary>
        public void ShowMasker(bool active)
        {
            _tutorialMasker.SetActive(active);
            _canvas.GetComponent<GraphicRaycaster>().enabled = !active;
        }

        /// <summary>
        /// Passes straight through to the powerup panel. It needs _powerupPanel to be assigned in
        /// the inspector, or this throws.
        /// </summary>
        public void HighligthPowerupItem(PowerUpType powerupType)
        {
            PowerupPanel.HighligthPowerupItem(powerupType);
        }

        /// <summary>
        /// Turns raycasts on or off for the whole powerup panel. The per-item overload below
        /// narrows this to a single power-up.
        /// </summary>
        public void SetEnableRaycastForPowerups(bool isEnable)
        {
            PowerupPanel.SetEnableRaycast(isEnable);
        }

        public void SetPowerupItemEnableRaycast(PowerUpType powerupType, bool isEnable)
        {
            PowerupPanel.SetPowerupItemEnableRaycast(powerupType, isEnable);
        }

        /// <summary>
        /// Gets the camera window.
        /// </summary>
        /// <value>The camera window.</value>
        public Camera CameraWindow
        {
            get { return _cameraWindow; }
        }

        /// <summary>
        /// The game field camera is not serialized and stays null until this is called, so
        /// GameFieldCamera returns null before that.
        /// </summary>
        public void SetGameCamera(Camera gameCamera)
        {
            _gameFieldCamera = gameCamera;
        }

        public Camera GameFieldCamera
        {
            get { return _gameFieldCamera; }
        }

        /// <summary>
        /// Gets the settings panel.
        /// </summary>
        /// <value>The settings panel.</value>
        public SettingsPanel SettingsPanel
        {
            get { return _settingsPanel; }
        }

        /// <summary>
        /// Gets the powerup panel.
        /// </summary>
        /// <value>The powerup panel.</value>
        public PowerupPanel PowerupPanel
        {
            get { return _powerupPanel; }
        }

        /// <summary>
        /// Gets the progress panel.
        /// </summary>
        /// <value>The progress panel.</value>
        public ProgressPanel ProgressPanel
        {
            get { return _progressPanel; }
        }

        /// <summary>
        /// Gets the goal panel.
        /// </summary>
        /// <value>The goal panel.</value>
        public GoalPanel GoalPanel
        {
            get { return _goalPanel; }
        }

        /// <summary>
        /// Gets the canvas.
        /// </summary>
        /// <value>The canvas.</value>
        public Canvas Canvas
        {
            get { return _canvas; }
        }

        /// <summary>
        /// Gets the game field rect transform.
        /// </summary>
        /// <value>The game field rect transform.</value>
        public RectTransform GameFieldRectTransform
        {
            get { return _gameFieldRectTransform; }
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
        /// Setups the goal panel.
        /// </summary>
        /// <param name="type">Type.</param>
        public void SetupGoalPanel(GoalPanelType type)
        {
            _goalPanel.Setup(type);
        }


        /// <summary>
        /// Sets the background sprite.
        /// </summary>
        /// <param name="headerSprite">Header sprite.</param>
        /// <param name="footerSprite">Footer sprite.</param>
        public void SetBackgroundSprite(Sprite headerSprite, Sprite footerSprite)
        {
            _backgroundHeaderImage.sprite = headerSprite;
            _backgroundFooterImage.sprite = footerSprite;
        }

        /// <summary>
        /// Clears the background sprite.
        /// </summary>
        public void ClearBackgroundSprite()
        {
            // Clearing both sprites leaves the header and footer Images with no sprite, and they
            // show only their plain colour until SetBackgroundSprite runs again.
            _backgroundHeaderImage.sprite = null;
            _backgroundFooterImage.sprite = null;
        }

        /// <summary>
        /// Ons the reestart clicked.
        /// </summary>
        public void OnReestartClicked()
        {
            // Takes no action when nobody has subscribed. This is public so a UI Button can call
            // it from the inspector.
            if (_restartClicked != null)
                _restartClicked();
        }
    }
}
