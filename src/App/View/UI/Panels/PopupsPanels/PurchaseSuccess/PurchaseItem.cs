/*
 * Marks a purchase-result visual with the item type set in the inspector, so that
 * PurchaseItemsPanel can show it for that type.
 */
using Modules.App.View.UI.Base;
using UnityEngine;

namespace Modules.App.View.UI.Panels.PopupsPanels.PurchaseSuccess
{
    public class PurchaseItem : UIViewBase
    {
        [SerializeField]
        private PurchaseItemTypes _purchaseItemType;

        public PurchaseItemTypes PurchaseItemType
        {
            get
            {
                return _purchaseItemType;
            }
        }
    }
}
