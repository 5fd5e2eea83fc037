/*
 * One powerup slot: it shows the count or an add button, shows a selection image, and can be
 * lifted above other UI through its own Canvas. Both button clicks are raised as events carrying
 * the slot's serialized PowerUpType, so one handler can serve all slots.
 */
namespace Modules.App.View.UI.Panels
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    using Data.Powerups;
    using Base;

    public class PowerupItem : UIViewBase
    {
        public event Action<PowerUpType> PowerupButtonClicked;
        public event Action<PowerUpType> AddPowerupButtonClicked;

        [SerializeField] private Image            _selectionPowerupImage;
        [SerializeField] private Text             _powerupCountText;
        [SerializeField] private Button           _addPowerupButton;
        [SerializeField] private Canvas           _canvas;
        [SerializeField] private RectTransform    _powerupItemRect;
        [SerializeField] private PowerUpType      _powerupType;
        
        public PowerUpType PowerupItemType => _powerupType;

        /// <summary>
        /// When active, sorting order 1 with override sorting draws this canvas above canvases at
        /// order 0. Clicks on it are received only while it is highlighted, because the raycaster
        /// is switched with the highlight.
        /// </summary>
        public void Highligth(bool active)
        {
            _canvas.overrideSorting = active;
            _canvas.sortingOrder = !active ? 0 : 1;
            SetPowerupRaycasterEnabled(active);
        }
        
        public void SetPowerupRaycasterEnabled(bool isActive)
        {
            // GetComponent runs on every call and expects a GraphicRaycaster on the same
            // GameObject as _canvas.
            _canvas.GetComponent<GraphicRaycaster>().enabled = isActive;
        }
        
        public RectTransform PowerupItemRect => _powerupItemRect;
        
        public void SetSelectionPowerupActive(bool isActive)
        {
            _selectionPowerupImage.gameObject.SetActive(isActive);
        }

        public void SetPowerupCount(int count)
        {
            // A count of zero or below hides the number and shows the add button. For example, 3
            // shows "3", while 0 or -1 shows the add button only.
            if (count > 0)
            {
                _powerupCountText.text = count.ToString();
                SetAddPowerupButtonActive(false);
                SetPowerupCountTextActive(true);
            }
            else
            {
                _powerupCountText.text = string.Empty;
                SetAddPowerupButtonActive(true);
                SetPowerupCountTextActive(false);
            }
        }

        public void SetAddPowerupButtonActive(bool isActive)
        {
            _addPowerupButton.gameObject.SetActive(isActive);
        }
        
        public void SetPowerupCountTextActive(bool isActive)
        {
            _powerupCountText.gameObject.SetActive(isActive);
        }
        
        /// <summary>
        /// These are public and take no parameters, so they can serve as UI event targets. They
        /// raise the typed events through private helpers.
        /// </summary>
        public void OnPowerupButtonClicked()
        {
            OnPowerupClicked();
        }
        
        public void OnAddPowerupButtonClicked()
        {
            OnAddPowerupClicked();
        }
        
        private void OnPowerupClicked()
        {
            PowerupButtonClicked?.Invoke(_powerupType);
        }
        
        private void OnAddPowerupClicked()
        {
            AddPowerupButtonClicked?.Invoke(_powerupType);
        }
    }
}
