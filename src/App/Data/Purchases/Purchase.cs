/*
 * Holds purchase and store data. Purchase ties a target type to a PurchaseProduct and a
 * PurchasePrice, both expressed through VirtualResource amounts and types. PurchaseJson, StoreData
 * and StoreDataJson form a flat snake_case tree of store entries split into external and internals
 * arrays. PurchaseStat pairs a purchase id with a MadePurchase count.
 */
using System;
using Modules.App.Data.Resources;

namespace Modules.App.Data.Purchases
{
	#region using directives

	#endregion

	public class Purchase
	{
		#region fields ****************************************

		public PurchaseTargetType TargetType;
		public PurchaseProduct Product;
		public PurchasePrice Price;

		#endregion

		#region propertyes ************************************

		#endregion
	}

	/// <summary>
	/// total_amount is stored next to base_amount and additional_amount rather than computed from
	/// them.
	/// </summary>
	public class PurchaseJson
	{
		#region Fields *******************************************

		public string tag;
		public string product_id;
		public VirtualResourceType type;
		public int base_amount;
		public int additional_amount;
		public int total_amount;
		public VirtualResourceType price_type;
		public float price_total_amount;

		#endregion
	}

	/// <summary>
	/// Creates its own VirtualResource in the constructor, so Price and Type can be set right away;
	/// both properties read and write that one object.
	/// </summary>
	public class PurchasePrice
	{
		#region fields ****************************************

		private VirtualResource _resource;

		public string Code;
		public string Currency;
		public string FormattedPrice;

		#endregion

		#region propertyes ************************************

		public float Price {
			get {
				return _resource.Amount;
			}

			set {
				_resource.Amount = value;
			}
		}

		public VirtualResourceType Type {
			get {
				return _resource.Type;
			}

			set {
				_resource.Type = value;
			}
		}

		#endregion

		#region public methods ********************************

		public PurchasePrice() {
			this._resource = new VirtualResource();
		}

		#endregion
	}

	/// <summary>
	/// Amount and Type read Resource, which nothing here creates, so Resource must be assigned
	/// first. BaseAmount and AdditionalAmount are separate fields and are not summed into
	/// Resource.Amount.
	/// </summary>
	public class PurchaseProduct
	{
		#region fields ****************************************

		public string Id;
		public string Tag;
		public VirtualResource Resource;
		public float BaseAmount;
		public float AdditionalAmount;

		#endregion

		#region propertyes ************************************

		public float Amount {
			get {
				return Resource.Amount;
			}
		}

		public VirtualResourceType Type {
			get {
				return Resource.Type;
			}
		}

		#endregion
	}

	public class PurchaseStat
	{
		#region fields ****************************************

		public string PurchaseId;
		public int MadePurchase;

		#endregion

		#region propertyes ************************************

		#endregion
	}

	public class StoreData
	{
		#region Fields *******************************************

		public PurchaseJson[] external;
		public PurchaseJson[] internals;

		#endregion
	}

	public class StoreDataJson
	{
		#region fields ****************************************

		public StoreData store_data;

		#endregion
	}
}
