/*
 * Player row keyed by id and stored as plain columns: coins and lives, social level and points,
 * last unlocked level, login and connection counters, identity strings such as userId, token and
 * hash, life-refill times, rate-us flags and a powerUps string.
 */
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqlPlayer
    {
        [PrimaryKey]
        public int id { get; set; }

        public int messageSeq { get; set; }

        public int coins { get; set; }
        public int lives { get; set; }
        public int socialLevel { get; set; }
        public int socialPoints { get; set; }
        public int lastUnlockLevel { get; set; }

        public int numberConnectLanmeza { get; set; }
        public int numberConnectGuest { get; set; }


        public string userId { get; set; }
        public string token { get; set; }
        public string powerUps { get; set; }
        public string name { get; set; }
        public long timeToFullLifes { get; set; }
        public long timeToFullLifesServer { get; set; }
        public bool hasHookLife { get; set; }

        public bool askedTypeSession { get; set; }


        //Rateus
        public bool isFreeCoinsShowed { get; set; }
        public bool isRateUs { get; set; }
        public bool isCancleRateUs { get; set; }
        public long previousRateusShowingDate { get; set; }

        public int numberInApps { get; set; }

        public string countryCode { get; set; }
        public int loginGuestCount { get; set; }
        public int loginLanmezaCount { get; set; }
        public bool isTester { get; set; }

        public string hash { get; set; }

        public string originalId { get; set; }

        /// <summary>
        /// Does nothing, so saving a player writes its columns as they are and no encoded payload
        /// is produced.
        /// </summary>
        public void Encode(SQLEncode encode)
        {
        }

        /// <summary>
        /// Returns this same instance rather than a copy, matching the empty Encode.
        /// </summary>
        public SqlPlayer Decode(SQLEncode decode)
        {
            return this;
        }
    }
}
