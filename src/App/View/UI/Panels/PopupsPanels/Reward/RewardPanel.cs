/*
 * Exposes the reward popup's resource list by forwarding each call unchanged to its
 * ResourceItemsPanel. Lookup by resource ID, removal and the no-match case all behave exactly as
 * in the inner panel.
 */
using Modules.App.View.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.App.View.UI.Panels.PopupsPanels.Reward
{
    public class RewardPanel : UIPanelView
    {
        /// <summary>
        /// Must be assigned in the inspector, because every method here dereferences it.
        /// </summary>
        [SerializeField] private ResourceItemsPanel _productItemsPanel;


        public ResourceItem AddResourcePanelItem(string resourceID, Sprite icon, int amount)
        {
            return _productItemsPanel.AddPanelItem(resourceID, icon, amount);
        }

        public void ResetAllItems()
        {
            _productItemsPanel.ResetAllItems();
        }

        public void RemovePanelItem(string resourceID)
        {
            _productItemsPanel.RemovePanelItem(resourceID);
        }

        public void SetResourceItemIcon(string resourceID, Sprite icon)
        {
            _productItemsPanel.SetResourceItemIcon(resourceID, icon);
        }

        public void SetResourceItemAmount(string resourceID, int amount)
        {
            _productItemsPanel.SetResourceItemAmount(resourceID, amount);
        }
    }
}
