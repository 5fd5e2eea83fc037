/*
 * Wraps the SQL game service's purchase records, reached through the inherited _appInject.
 * MakePurchase stores a purchase by id, and the read methods turn stored SqlPurchase rows into a
 * count or into PurchaseStat objects. Missing data comes back differently per method: a zero
 * count, a null stat, or a null array.
 */
using UnityEngine;
using Modules.App.Controller.Commands.Base;
using Modules.App.Data.Purchases;
using Modules.App.View;
using Modules.App.Services.SQLite.Wrap;

namespace Modules.App.Controller.Commands
{
    public class PurchasesCommands : CommandsBase 
    {
        #region Init

        public PurchasesCommands() : base()
		{
        }
        

        #endregion


        #region Public

        public void MakePurchase(string purchaseId)
        {
            _appInject.SQLGameService.AddPurchase(purchaseId);            
        }

        public int GetAmountPurchaseMade(string purchaseId)
        {
            SqlPurchase sqlPurchase = _appInject.SQLGameService.GetPurchase(purchaseId);
            // An id with no stored record gives 0, so callers cannot tell a never-made purchase
            // from a stored zero count.
            if (sqlPurchase != null

                )
            {
                return sqlPurchase.madePurchased;                
            }
            else
            {
                return 0;
            }
        }

        public PurchaseStat GetPurchaseStat(string purchaseId)
        {
            var item = _appInject.SQLGameService.GetPurchase(purchaseId);
            // Unlike GetAmountPurchaseMade, an unknown id gives null here, so callers must
            // null-check the result.
            if (item == null)
            {
                return null;
            }
            else
            {
                var purchaseStat = new PurchaseStat();
                purchaseStat.PurchaseId = purchaseId;
                purchaseStat.MadePurchase = item.madePurchased;
                return purchaseStat;
            }
        }
        
        public PurchaseStat[] GetAllPurchasesStat()
        {
            var items = _appInject.SQLGameService.GetAllPurchases();
            // An empty purchase list gives null rather than an empty array.
            if (items.Count == 0)
            {
                return null;
            }

            var purchaseStat = new PurchaseStat[items.Count];
            // Each result slot i mirrors item i in the service's list order, so three stored rows
            // give a three-element array in the same order.
            for (int i = 0; i < purchaseStat.Length; i++)
            {
                purchaseStat[i] = new PurchaseStat();
                purchaseStat[i].PurchaseId = items[i].purchaseId;
                purchaseStat[i].MadePurchase = items[i].madePurchased;
            }
            return purchaseStat;
        }

        #endregion
    }
}
