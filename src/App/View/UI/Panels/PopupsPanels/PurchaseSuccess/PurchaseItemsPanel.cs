/*
 * Shows the purchase visuals that match one item type and hides all the others.
 */
using System.Collections.Generic;
using Modules.App.View.UI.Base;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels.PurchaseSuccess
{
    public class PurchaseItemsPanel : UIPanelView
    {
        [SerializeField]
        private List<PurchaseItem> _itemsList;

        public void ActivateItem(PurchaseItemTypes purchaseItemType)
        {
            foreach (PurchaseItem purchaseItem in _itemsList)
            {
                // Every item with a matching type is shown, not just the first. If nothing
                // matches, all items are hidden.
                purchaseItem.SetVisible(purchaseItem.PurchaseItemType == purchaseItemType);
            }
        }
    }
}
