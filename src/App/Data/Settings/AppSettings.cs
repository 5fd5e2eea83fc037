/*
 * Serializable settings root that holds a reference to a BuildEnvironment asset.
 */
using System;
using Modules.App.Data.Settings.Environment;

namespace Modules.App.Data.Settings
{
	#region using directives

	#endregion

	[Serializable] public class AppSettings
	{
		#region fields ****************************************

		public BuildEnvironment BuildEnvironment;

		#endregion
	}
}
