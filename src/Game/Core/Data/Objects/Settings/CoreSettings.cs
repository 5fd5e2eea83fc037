/*
 * Serializable wrapper carrying the single CoreConfigurator reference that InitializeGameVO
 * receives through its CoreSettings field.
 */
#region Using Statements

using System;
using m3core.v3.game;

#endregion

namespace Modules.Game.Core.Data.Objects.Settings
{
	#region Types

	[Serializable]
	public class CoreSettings
	{
		#region Fields

		public CoreConfigurator CoreConfigurator;

		#endregion
	}

	#endregion
}
