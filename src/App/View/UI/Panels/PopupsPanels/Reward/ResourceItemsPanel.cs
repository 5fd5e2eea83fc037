/*
 * Keeps a list of ResourceItem views parented under one container. AddPanelItem instantiates the
 * prefab, sets it up and appends it. Lookups, updates and removal go through GetPanelItem, which
 * matches on the stored resource ID. The list may already hold items assigned in the inspector,
 * and ResetAllItems destroys those as well.
 */
using System.Collections.Generic;
using Modules.App.View.UI.Base;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels.Reward
{
    public class ResourceItemsPanel : UIPanelView
    {
        #region Inspector Variables

        [SerializeField] private List<ResourceItem> _panelItems;

        [SerializeField] private ResourceItem _panelItemPrefab;
        [SerializeField] private RectTransform _panelItemConteiner;

        #endregion

        
        #region Public methods

        public ResourceItem AddPanelItem(string resourceID, Sprite icon, int amount)
        {
            ResourceItem newPanelItem = Instantiate(_panelItemPrefab);
            newPanelItem.Setup(resourceID, icon, amount);
            // Passing false keeps the prefab's local layout values rather than its world position.
            newPanelItem.transform.SetParent(_panelItemConteiner.transform, false);
            _panelItems.Add(newPanelItem);

            return newPanelItem;
        }

        public void ResetAllItems()
        {
            if (_panelItems == null || _panelItems.Count == 0)
            {
                return;
            }

            for (int i = 0; i < _panelItems.Count; i++)
            {

                Destroy(_panelItems[i].gameObject);
            }

            // Destroy is deferred to the end of the frame, so clearing the list drops the stale
            // references at once.
            _panelItems.Clear();
        }

        public void RemovePanelItem(string resourceID)
        {
            var currentItem = GetPanelItem(resourceID);
            if (currentItem != default)
            {
                var itemIndex = _panelItems.IndexOf(currentItem);
                Destroy(currentItem.gameObject);
                if (itemIndex >= 0)
                {
                    _panelItems.RemoveAt(itemIndex);
                }
            }
        }

        public ResourceItem GetPanelItem(string resourceID)
        {
            // Returns the first item whose ID equals resourceID, or null. With duplicate IDs only
            // the first is found, so removal also affects only that one.
            return _panelItems.Find((item =>
            {
                return item.ProductItemID == resourceID;
            }));
        }
        
        #region Set methods

        public void SetResourceItemIcon(string resourceID, Sprite icon)
        {
            // The ID must belong to an existing item, because the lookup result is used without a
            // null check; the amount setter below works the same way.
            var item = GetPanelItem(resourceID);
            item.SetIcon(icon);
        }

        public void SetResourceItemAmount(string resourceID, int amount)
        {
            var item = GetPanelItem(resourceID);
            item.SetResourceAmount(amount);
        }

        #endregion

        #endregion
    }
}
