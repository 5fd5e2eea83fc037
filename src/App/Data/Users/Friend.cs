/*
 * Friend extends User with flags, a friendship id, and gift and invite counters with paired
 * timestamps. Friends are ordered alphabetically by Name.
 */
using System;
using Modules.App.Data.Journeys;
using Modules.App.Data.Gifts;

namespace Modules.App.Data.Users
{
	#region using directives

	#endregion

	public class Friend : User, IComparable<Friend>
	{
		#region fields ****************************************
		
		public bool IsAnonymous;
		public bool HasGame;
		public int FriendshipId;
		public bool isPlayingGame;
		public int GiftCount;
		public long GiftTimestamp; 
		public long GiftTimestampClient; 

		public int InviteCount;
		public long InviteTimestamp;
		public long IntiteTimestampClient;
		#endregion
		
		#region propertyes ************************************
		#endregion
		
		#region IComparable<Friend> implementation
		
		public int CompareTo (Friend other)
		{
			if (other == null) {
				return 1;
			}
			
			// A null other sorts before this friend. Name on this instance must be non-null, or
			// the call throws a NullReferenceException.
			return Name.CompareTo (other.Name);
		}
		
		#endregion
	}
}
