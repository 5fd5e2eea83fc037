/*
 * Plain holder for Android purchase data. The camelCase field names match the keys of Google
 * Play's purchase JSON.
 */
namespace Modules.App.Data.Purchases
{
	#region using directives

	#endregion

	public class AndroidSignedData
	{
		#region fields ****************************************

		public string packageName;
		public string productId;
		public long purchaseTime;
		public int purchaseState;
		public string purchaseToken;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
