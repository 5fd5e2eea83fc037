using System;

namespace Modules.App.Data.Settings.Configuration.Social
{
	#region using directives

	#endregion

	/// <summary>
	/// Lanmeza app settings, with separate keys for iOS and Android.
	/// </summary>
	[Serializable] public class LanmezaConfiguration
	{
		#region fields ****************************************

		public int AppId;
		public int RequestPermissions;
		public string RequestURL;
		public string ShareURL;
		public string IOSKey;
		public string AndroidKey;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
