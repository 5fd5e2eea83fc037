/*
 * Key strings for store data: the top-level store_data entry, its external and internal item
 * groups, and per-item fields for product id, tag, type, base, additional and total amounts, price
 * type and total price.
 */
namespace Modules.App.Services.Store.Constants
{
    public class StoreServiceConstants
    {
        public const string MainDataKey = "store_data";
        public const string ExternalItemsKey = "external";
        public const string InternalItemsKey = "internal";
        
        public const string ItemProductIDKey = "product_id";
        public const string ItemTagKey = "tag";
        public const string ItemTypeKey = "type";
        
        public const string ItemBaseAmountKey = "base_amount";
        public const string ItemAdditionalAmountKey = "additional_amount";
        public const string ItemTotalAmountKey = "total_amount";
        
        public const string ItemPriceTypeKey = "price_type";
        public const string ItemTotalPriceKey = "price_total_amount";
    }
}
