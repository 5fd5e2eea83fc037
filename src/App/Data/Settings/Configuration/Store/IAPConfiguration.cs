/*
 * Serializable store settings: the Google Play public key string and two flags named for server
 * verification.
 */
using System;

namespace Modules.App.Data.Settings.Configuration.Store
{
	#region using directives

	#endregion

	[Serializable] public class IAPConfiguration
	{
		#region fields ****************************************

		public string GooglePlayStorePublicKey;
		public bool UseServerVerification;
		public bool IsTestServerVerification;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
