/*
 * Row keyed by a string purchaseId, with an integer madePurchased value beside it.
 */
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqlPurchase
    {
        [PrimaryKey]
        public string purchaseId { get; set; }

        public int madePurchased { get; set; }
    }
}
