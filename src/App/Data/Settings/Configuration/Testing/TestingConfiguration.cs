/*
 * Serializable pair of switches, IsCheatsEnabled and IsLogEnabled, carried by
 * BuildEnvironment.TestingConfiguration; no logic here.
 */
using System;

namespace Modules.App.Data.Settings.Configuration.Testing
{
	#region using directives

	#endregion

	[Serializable] public class TestingConfiguration
	{
		#region fields ****************************************

		public bool IsCheatsEnabled;
		public bool IsLogEnabled;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
