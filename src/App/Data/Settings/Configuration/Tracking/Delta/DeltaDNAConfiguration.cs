/*
 * DeltaDNAConfiguration keeps a DeltaDNAPlatformConfiguration per runtime platform, with
 * environment key, collect and engage URLs and a DeltaDNA log level, and looks one up by platform.
 */
using System;
using UnityEngine;
using DeltaDNA;

namespace Modules.App.Data.Settings.Configuration.Tracking.Delta
{
	#region using directives

	#endregion

	[Serializable] public class DeltaDNAConfiguration
	{
		#region fields ****************************************

		public DeltaDNAPlatformConfiguration[] PlatformConfigurations;

		#endregion

		#region propertyes ************************************

		#endregion

		#region public methods ********************************

		/// <summary>
		/// Linear scan that returns the first match or null, so a later duplicate entry for the
		/// same platform is never reached. PlatformConfigurations must not be null.
		/// </summary>
		public DeltaDNAPlatformConfiguration GetPlatformConfiguration(RuntimePlatform platform){
			DeltaDNAPlatformConfiguration configuration = null;

			for (int i = 0, count = PlatformConfigurations.Length; i < count; i++) {
				if (PlatformConfigurations [i].Platform == platform) {
					configuration = PlatformConfigurations [i];
					break;
				}
			}

			return configuration;
		}

		/// <summary>
		/// Fixed to Android regardless of the running platform; on any other platform it still
		/// returns the Android entry, or null if there is none.
		/// </summary>
		public DeltaDNAPlatformConfiguration GetPlatformConfiguration() {
			DeltaDNAPlatformConfiguration configuration = null;

			configuration = GetPlatformConfiguration(RuntimePlatform.Android);

			return configuration;
		}

		#endregion
	}

	[Serializable] public class DeltaDNAPlatformConfiguration
	{
		#region fields ****************************************

		public RuntimePlatform Platform;
		public bool IsEnabled;

		public bool AllowTrackTester;
		public bool AllowTrackTestPurchase;

		public string EnvironmentKey;
		public string CollectUrl;
		public string EngageUrl;
		public string HashSecret;
		public Logger.Level LogLevel;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
