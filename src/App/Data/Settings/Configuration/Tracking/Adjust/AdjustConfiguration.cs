/*
 * AdjustConfiguration holds one AdjustPlatformConfiguration per runtime platform and finds the
 * entry for a platform by linear search. The parameterless overload always asks for the Android
 * entry, whatever platform is running.
 */
using System;
using UnityEngine;
using com.adjust.sdk;

namespace Modules.App.Data.Settings.Configuration.Tracking.Adjust
{
	#region using directives

	#endregion

	[Serializable] public class AdjustConfiguration
	{
		#region fields ****************************************

		public AdjustPlatformConfiguration[] PlatformConfigurations;

		#endregion

		#region propertyes ************************************

		#endregion

		#region public methods ********************************

		/// <summary>
		/// Returns the first entry whose Platform matches, or null when none does, and
		/// PlatformConfigurations must not be null. For example, entries [IPhonePlayer, Android,
		/// Android] looked up for Android return the second entry.
		/// </summary>
		public AdjustPlatformConfiguration GetPlatformConfiguration(RuntimePlatform platform){
			AdjustPlatformConfiguration configuration = null;

			for (int i = 0, count = PlatformConfigurations.Length; i < count; i++) {
				if (PlatformConfigurations [i].Platform == platform) {
					configuration = PlatformConfigurations [i];
					break;
				}
			}

			return configuration;
		}

		public AdjustPlatformConfiguration GetPlatformConfiguration() {
			AdjustPlatformConfiguration configuration = null;

			configuration = GetPlatformConfiguration(RuntimePlatform.Android);

			return configuration;
		}

		#endregion
	}

	[Serializable] public class AdjustPlatformConfiguration
	{
		#region fields ****************************************

		public RuntimePlatform Platform;
		public bool IsEnabled;

		//=============== AdjustConfig 

		public bool AllowTrackTester;
		public bool AllowTrackTestPurchase;
		public bool InBackground;
		public bool BufferingEnabled;
		public bool IsOffline;
		public string Token;
		public AdjustLogLevel LogLevel;
		public AdjustEnvironment Environment;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
