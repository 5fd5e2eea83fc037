using UnityEngine;

namespace Modules.App.Data.Users
{
	#region using directives
	#endregion

	/// <summary>
	/// Base data shared by the player and friends.
	/// </summary>
	public class User
	{
		#region fields ****************************************
		
		public string Id;			// ParseId пользователя, к которому добавляется друг
		public string UserId;		// LanmezaId или ранее запрошенный id gust-user (пользователи могут входить с других устройств!)
		     
		public string Name;
		public bool isFakeName; 
		public bool IsRTL;
		public string Photo;
		public Sprite Avatar;

		public int LastUnlockedLevel;
		public bool IsSilhouette;
		
		#endregion
		
		#region propertyes ************************************

		#endregion

		#region public methods ********************************
		/// <summary>
		/// Level 1 is unlocked from the start, which sends a new player straight into the first
		/// level.
		/// </summary>
		public User() {
			LastUnlockedLevel = 1;
		}
		#endregion
	}
}
