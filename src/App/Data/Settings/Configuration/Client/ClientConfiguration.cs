/*
 * Serializable client version data, with a helper that joins Version and BuildNumber into one
 * display string.
 */
using System;

namespace Modules.App.Data.Settings.Configuration.Client
{
	#region using directives

	#endregion

	[Serializable] public class ClientConfiguration
	{
		#region Fields ********************************************

		public string Version;
		public int BuildNumber;

		#endregion

		#region Public methods ***********************************

		public string GetFullVersion(){
			// For example, Version "1.4.2" and BuildNumber 57 give "1.4.2 (57)"; a null Version
			// yields " (57)".
			string result = string.Format("{0} ({1})", Version, BuildNumber);

			return result;
		}

		#endregion
	}
}
