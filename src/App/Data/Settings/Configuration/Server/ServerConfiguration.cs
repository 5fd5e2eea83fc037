/*
 * Serializable pair of server values, a SecurityKey string and a RequestURL, read through
 * BuildEnvironment.ServerConfiguration.
 */
using System;

namespace Modules.App.Data.Settings.Configuration.Server
{
	#region using directives

	#endregion

	[Serializable] public class ServerConfiguration
	{
		#region fields ****************************************

		public string SecurityKey;
		public string RequestURL;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
