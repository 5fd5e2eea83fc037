/*
 * Keeps the store's purchases in an external list and an internal list, along with the purchase
 * currently selected. When a selected internal purchase is replaced by a different, non-null
 * purchase, the old one is pushed onto a history stack, so earlier internal selections can be
 * revisited. Lookups by product id or resource type search the external list first, then the
 * internal one. GetStoreIDsList collects product ids from external purchases only.
 */
#region

using System.Collections.Generic;
using Modules.App.Data.Purchases;
using Modules.App.Data.Resources;
using Modules.App.Models.Base;

#endregion

namespace Modules.App.Models
{
    public class StoreModel : ModelBase
    {
        private Purchase _currentPurchase;

        public bool AccessExternalPurchase;

        private List<Purchase> _externalPurchases = new List<Purchase>();
        private List<Purchase> _internalPurchases = new List<Purchase>();

        private Stack<Purchase> _previousInternalPurchasesHistory = new Stack<Purchase>();

        public StoreModel()
        {
        }

        public List<Purchase> ExternalPurchasesList
        {
            get { return _externalPurchases; }
        }

        public List<Purchase> InternalPurchasesList
        {
            get { return _internalPurchases; }
        }

        public Stack<Purchase> PreviousInternalPurchases
        {
            get { return _previousInternalPurchasesHistory; }
        }

        /// <summary>
        /// Выбранная покупка, все интересное с ней
        /// </summary>
        public Purchase CurrentPurchase
        {
            get { return _currentPurchase; }
            set
            {
                // Nothing is pushed when selecting the first purchase, clearing the selection to
                // null, or selecting the same object again. For example, internal A followed by
                // external B pushes A, while external B followed by A pushes nothing.
                if (_currentPurchase != null && value != null && !ReferenceEquals(_currentPurchase, value))
                {
                    if (_currentPurchase.TargetType == PurchaseTargetType.Internal)
                    {
                        _previousInternalPurchasesHistory.Push(_currentPurchase);
                    }
                }

                _currentPurchase = value;
            }
        }

        public void AddExternalPurchase(Purchase purchase)
        {
            _externalPurchases.Add(purchase);
        }

        public void AddInternalPurchase(Purchase purchase)
        {
            _internalPurchases.Add(purchase);
        }

        /// <summary>
        /// Clearing this list does not touch CurrentPurchase or the history stack.
        /// </summary>
        public void ResetInternalPurchase()
        {
            _internalPurchases.Clear();
        }

        public void ResetExternalPurchase()
        {
            _externalPurchases.Clear();
        }

        /// <summary>
        /// Поиск покупки по id
        /// </summary>
        /// <param name="id">Идентификатор продукта</param>
        /// <returns></returns>
        public Purchase GetPurchaseByID(string id)
        {
            foreach (Purchase purchase in _externalPurchases)
            {
                PurchaseProduct product = purchase.Product;
                // Purchases without a product are skipped. For strings, Equals here and == in the
                // internal loop below both compare the text ordinally, so the two lists are
                // matched alike.
                if (product != null && product.Id.Equals(id))
                {
                    return purchase;
                }
            }

            foreach (Purchase purchase in _internalPurchases)
            {
                PurchaseProduct product = purchase.Product;
                if (product != null && product.Id == id)
                {
                    return purchase;
                }
            }

            return null;
        }

        /// <summary>
        /// Поиск покупки по типу virtual resource product
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Purchase GetPurchaseByType(VirtualResourceType type)
        {
            // The first purchase whose product resource matches wins, so an external purchase
            // takes precedence over an internal one of the same type.
            foreach (Purchase purchase in _externalPurchases)
            {
                PurchaseProduct product = purchase.Product;
                if (product != null && product.Resource.Type == type)
                {
                    return purchase;
                }
            }

            foreach (Purchase purchase in _internalPurchases)
            {
                PurchaseProduct product = purchase.Product;
                if (product != null && product.Resource.Type == type)
                {
                    return purchase;
                }
            }

            return null;
        }

        public List<string> GetStoreIDsList()
        {
            List<string> result = new List<string>();

            // Ids are collected in list order, and purchases without a product are skipped.
            for (int i = 0; i < _externalPurchases.Count; i++)
            {
                var product = _externalPurchases[i].Product;
                if (product != null)
                {
                    result.Add(product.Id);
                }
            }
            
            return result;
        }
    }
}
