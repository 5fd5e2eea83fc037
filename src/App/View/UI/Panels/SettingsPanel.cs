/*
 * Settings window with music and sound toggles and a close button; it reports presses through
 * events and leaves the response to listeners. Show and hide switch the buttons and the background
 * image together, and that image's enabled flag is the visibility Update checks. While the window
 * is visible, Update raycasts each lone new touch through the window camera. It raises
 * SettingsButtonClicked unless the nearest hit is tagged "Settings". FitColliderSize sizes the box
 * collider to the background panel a few frames after the panel changes.
 */
namespace Modules.App.View.UI.Panels
{
    using Modules.App.View.UI.Base;
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class SettingsPanel : UIViewBase
    {
        /// <summary>
        /// Events start with an empty delegate, so they can be raised without a null check.
        /// </summary>
        public event Action SettingsButtonClicked = delegate { };
        public event Action MusicButtonClicked = delegate { };
        public event Action SoundButtonClicked = delegate { };
        public event Action CloseButtonClicked = delegate { };

        [SerializeField]
        private Image _musicButtonOffLineImage;
        [SerializeField]
        private Image _soundButtonOffLineImage;
        [SerializeField]
        private Image _backgroundPanelImage;
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        private Button _musicButton;
        [SerializeField]
        private Button _soundButton;
        [SerializeField]
        private RectTransform _settingsBackgroundPanel;
        [SerializeField]
        private Camera _windowCamera;
        [SerializeField]
        private BoxCollider _boxCollider;

        private SettingsPanelType _settingsPanelType;

        public bool IsSettingsPanelVisible { get { return _backgroundPanelImage.enabled; } }

        public SettingsPanelType GetSettingsPanelType
        {
            get { return _settingsPanelType; }
        }

        public void HideSettingsPanel()
        {
            ActivateSettingsPanelElements(false);
        }
        
        public void ShowSettingsPanel()
        {
            ActivateSettingsPanelElements(true);
        }

        private void ActivateSettingsPanelElements(bool isActive)
        {
            _musicButton.gameObject.SetActive(isActive);
            _soundButton.gameObject.SetActive(isActive);

            // The close button appears only for the in-game settings type, so Setup must run
            // before Show for the type to take effect.
            _closeButton.gameObject.SetActive(isActive && _settingsPanelType == SettingsPanelType.InGameSettings);
            _backgroundPanelImage.enabled = isActive;

            // Refitting is skipped while the background panel is inactive in the hierarchy, which
            // leaves the collider at its last size.
            if (_settingsBackgroundPanel.gameObject.activeInHierarchy)
                StartCoroutine(FitColliderSize());
        }

        public void Setup(SettingsPanelType settingsPanelType)
        {
            _settingsPanelType = settingsPanelType;
        }

        public IEnumerator FitColliderSize()
        {
            //needs to wait fixed time, while _settingsBackgroundPanel rect transform fits on his sizes;
            for (var i = 0; i < 5; i++)
            {
                yield return new WaitForEndOfFrame();
            }

            var rectSize = _settingsBackgroundPanel.sizeDelta;
            var height = rectSize.y;
            var width = _settingsBackgroundPanel.sizeDelta.x;

            // The collider takes the panel's sizeDelta, keeps its own depth, and is centered at
            // half width and half height from the transform's origin.
            _boxCollider.size = new Vector3(width, height, _boxCollider.size.z);
            _boxCollider.center = new Vector2(width/2, height/2);
        }

        public void SetMusicEnabled(bool enabled)
        {
            // The off-line image is optional; when it is set, it shows while the option is
            // disabled.
            if (_musicButtonOffLineImage != null)
                _musicButtonOffLineImage.gameObject.SetActive(!enabled);
        }

        public void SetSoundEnabled(bool enabled)
        {
            if (_soundButtonOffLineImage != null)
                _soundButtonOffLineImage.gameObject.SetActive(!enabled);
        }

        public void SetCloseButtonInteractale(bool isInteractable)
        {
            _closeButton.interactable = isInteractable;
        }

        public void OnSettingsButtonClicked()
        {
            OnSettingsClicked();
        }

        public void OnMusicButtonClicked()
        {
            OnMusicClicked();
        }

        public void OnSoundButtonClicked()
        {
            OnSoundClicked();
        }

        public void OnCloseButtonClicked()
        {
            OnCloseClicked();
        }

        private void Update()
        {
            if(!IsSettingsPanelVisible)
                return;

            for ( int i = 0 ; i < Input.touchCount ; ++i )
            {
                // Only a lone touch counts, and only in the frame it begins.
                if(Input.touchCount == 1 && Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    RaycastHit hit;
                    var ray = _windowCamera.ScreenPointToRay(Input.GetTouch(i).position);

                    if (Physics.Raycast(ray, out hit))
                    {
                        // A tap whose nearest hit carries the "Settings" tag is ignored; any other
                        // tap, including one that hits nothing, raises SettingsButtonClicked.
                        if(hit.collider != null && hit.collider.tag == "Settings")
                            return;
                    }
                    
                    OnSettingsClicked();
                }
            }
        }

        private void OnSettingsClicked()
        {
            SettingsButtonClicked();
        }

        private void OnMusicClicked()
        {
            MusicButtonClicked();
        }

        private void OnSoundClicked()
        {
            SoundButtonClicked();
        }

        private void OnCloseClicked()
        {
            CloseButtonClicked();
        }
    }
}
