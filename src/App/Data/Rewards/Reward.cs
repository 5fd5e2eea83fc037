/*
 * Plain reward record: an id, the action it is given for, the VirtualResource it grants, display
 * texts, a tag and a TimeReceived value stored as a long.
 */
using Modules.App.Data.Resources;
using Modules.App.Data.Rewards;

namespace Modules.App.Data.Rewards
{
	#region using directives

	#endregion

	public class Reward
	{
		#region fields ****************************************

		public int Id;
		public RewardForActionType RewardForAction;
		public VirtualResource Resource;
		public string Title;
		public string Description;
		public string Tag;
		public long TimeReceived;

		#endregion

		#region propertyes ************************************

		#endregion
	}
}
