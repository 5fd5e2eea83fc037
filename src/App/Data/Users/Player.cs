using Modules.App.Data.Rewards;
using Modules.App.Data.Journeys;
using Modules.App.Services.Lanmeza.Type;

namespace Modules.App.Data.Users
{
	#region using directives
	#endregion

	/// <summary>
	/// The local player, with server token, currencies, lives and session flags.
	/// </summary>
	public class Player : User {
		#region constant **************************************

		public const int DefaultAmountLifes = 5;
		public const int NumberTutorialsLevels = 5;

		#endregion
		#region fields ****************************************

		/// <summary>
		/// An empty token after a failed Lanmeza login sends the player back to a guest login.
		/// </summary>
		public string Token;

		public int MessageSeq;

		public int Lifes;
		public int Coins;

		public int SocialPoints;
		public int SocialLevel;

		public int NumberConnectLanmeza;
		public int NumberConnectGuest;
		public bool HasHookLife;
		//Флаг для запроса на free-монеты(пришли монеты от Друга)
		public bool IsFreeCoinsShowed;
		/// <summary>
		/// Set once the player has been asked to choose Lanmeza or guest; the menu flow checks it
		/// before a guest login.
		/// </summary>
		public bool IsAskedTypeSession;

		public long TimeToFullLifes;
		public long TimeToFullLifesServer;
        public int IndexBonus;
		public long TimeNextBonus;
		public string CountryCode;

		public bool IsActivateNextLevel;
		public bool IsMoveToNextNode;
        public bool IsRateUs;
        public bool IsCancleRateUs;
		public long PreviousRatusShowingDate;
		public int numberInApps;
		public int LoginGuestCount;
		public int LoginLanmezaCount;
		public bool isTester;
		#endregion

		#region propertyes ************************************
		public string Hash;
		public string OriginalId;
		#endregion

		#region Log in ****************************************
		#endregion

		#region Rewards ***************************************
		#endregion

		#region gifts *****************************************
		#endregion

		#region Purchases *************************************
		#endregion

		#region Invite service ********************************
		#endregion

		#region Utils *****************************************
		#endregion

		#region public methods ********************************
		/// <summary>
		/// A new player starts with the default 5 lives, social level 1 and bonus index 0.
		/// </summary>
		public Player () {
            this.SocialLevel = 1;
			this.Lifes = DefaultAmountLifes;
            this.IndexBonus = 0;
			MessageSeq = 0;
		}
		#endregion

		#region private methods *******************************
		#endregion
	}
}
