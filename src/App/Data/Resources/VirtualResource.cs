/*
 * An amount of one virtual resource type; Amount is a float, so fractional values can be stored.
 */
using System;

namespace Modules.App.Data.Resources
{
	#region using directives

	#endregion

	public class VirtualResource
	{
		#region fields ****************************************

		public float Amount;
		public VirtualResourceType Type;

		#endregion
	}
}
