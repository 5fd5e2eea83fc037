/*
 * Holds the powerup slots and passes per-type calls to the matching PowerupItem. The clicks of
 * every item are gathered into two panel-level events. Handlers are added to each item in
 * Initialize and removed in Release, so the item list is expected not to change between the two
 * calls.
 */
namespace Modules.App.View.UI.Panels
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Data.Powerups;
    using Base;

    public class PowerupPanel : UIViewBase
    {
        public event Action<PowerUpType> PowerupClicked;
        public event Action<PowerUpType> AddPowerupClicked;

        [SerializeField] private List<PowerupItem> _powerupItems;
        
        /// <summary>
        /// List.Find returns the first item of that type, or null if there is none. The per-type
        /// methods below dereference the result directly, so the type must be in the list.
        /// </summary>
        public PowerupItem GetPowerupItem(PowerUpType powerupType)
        {
            return _powerupItems.Find(item => item.PowerupItemType == powerupType);
        }
        
        protected override void Initialize()
        {
            base.Initialize();
        
            foreach (var item in _powerupItems)
            {
                // The same two handlers are shared by every item. The PowerUpType in the event
                // tells the items apart.
                item.PowerupButtonClicked += OnPowerupClicked;
                item.AddPowerupButtonClicked += OnAddPowerupClicked;
            }
        }

        protected override void Release()
        {
            foreach (var item in _powerupItems)
            {
                item.PowerupButtonClicked -= OnPowerupClicked;
                item.AddPowerupButtonClicked -= OnAddPowerupClicked;
            }

            base.Release();
        }

        public RectTransform GetPowerupItemRect(PowerUpType powerupType)
        {
            return GetPowerupItem(powerupType).PowerupItemRect;
        }

        /// <summary>
        /// Every item is updated: the match is highlighted and the rest are lowered to order 0 with
        /// their raycasters off. Only the matching item keeps receiving clicks.
        /// </summary>
        public void HighligthPowerupItem(PowerUpType powerupType)
        {
            foreach (var item in _powerupItems)
            {
                item.Highligth(item.PowerupItemType == powerupType);
            }
        }

        public void SetPowerupItemEnableRaycast(PowerUpType powerupType, bool isEnable)
        {
            var powerupItem = GetPowerupItem(powerupType);
            powerupItem.SetPowerupRaycasterEnabled(isEnable);
        }

        /// <summary>
        /// This sets all items at once, so calling it after HighligthPowerupItem re-enables clicks
        /// on the items that were not highlighted.
        /// </summary>
        public void SetEnableRaycast(bool isEnable)
        {
            foreach (var item in _powerupItems)
            {
                item.SetPowerupRaycasterEnabled(isEnable);
            }
        }
        
        /// <summary>
        /// This toggles the item's whole GameObject, unlike the methods below, which change only
        /// parts of it.
        /// </summary>
        public void SetPowerupItemActive(PowerUpType powerupType, bool isActive)
        {
            GetPowerupItem(powerupType).gameObject.SetActive(isActive);
        }

        public void SetPowerupItemCount(PowerUpType powerupType, int count)
        {
            GetPowerupItem(powerupType).SetPowerupCount(count);
        }

        public void SetSelectionOfPowerupItemActive(PowerUpType powerupType, bool isActive)
        {
            GetPowerupItem(powerupType).SetSelectionPowerupActive(isActive);
        }

        public void SetAddPowerupButtonActive(PowerUpType powerupType, bool isActive)
        {
            GetPowerupItem(powerupType).SetAddPowerupButtonActive(isActive);
        }
        
        public void SetPowerupCountTextActive(PowerUpType powerupType, bool isActive)
        {
            GetPowerupItem(powerupType).SetPowerupCountTextActive(isActive);
        }
        
        private void OnPowerupClicked(PowerUpType powerupType)
        {
            PowerupClicked?.Invoke(powerupType);
        }
        
        private void OnAddPowerupClicked(PowerUpType powerupType)
        {
            AddPowerupClicked?.Invoke(powerupType);
        }
    }
}
