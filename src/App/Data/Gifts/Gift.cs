/*
 * Pairs a gift Id with the Friend and the Reward it involves; a plain record with public fields
 * and no behaviour.
 */
using System;
using Modules.App.Data.Rewards;
using Modules.App.Data.Users;

namespace Modules.App.Data.Gifts
{
	#region using directives

	#endregion

	public class Gift
	{
		#region fields ****************************************

		public String Id;
		public Friend Friend;
		public Reward Reward;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
