/*
 * Keeps static configuration received from the network. ApplyStaticData copies every field of the
 * payload into this model, replacing earlier values, and the lookup methods then read from these
 * arrays.
 */
#region

using Modules.App.Data.Powerups;
using Modules.App.Models.Base;
using Modules.App.Services.Network.Data;

#endregion

namespace Modules.App.Models
{
    public class StaticModel : ModelBase
    {
        public int StaticVersion;
        public string[] AdminDevices;
        public InAppsItem[] InApps;
        public PowerUpItem[] PowerUps;
        public JourneyStatic[] Locations;
        public ConstantStaticItem[] Constants;
        public SocialItemStatic[] SocialExp;
        public SocialRewardStatic[] SocialRewards;

        public StaticModel()
        {
        }

        public void ApplyStaticData(NetworkStaticData staticData)
        {
            StaticVersion = staticData.static_version;
            AdminDevices = staticData.admin_devices;
            InApps = staticData.inapps;
            PowerUps = staticData.powerups;
            Locations = staticData.locations;
            Constants = staticData.constants;
            SocialExp = staticData.social_exp;
            SocialRewards = staticData.social_rewards;
        }

        public bool IsAdminDevice(string hwid)
        {
            // Until data is applied this array is null, so no device matches.
            if (AdminDevices == null)
            {
                return false;
            }

            foreach (var adminDevice in AdminDevices)
            {
                // string.Equals with a string argument compares ordinally and is case-sensitive.
                if (adminDevice.Equals(hwid))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Поиск внутренней покупки по типу, если не найден, возвращает null
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public PowerUpItem FindPowerUpItemByType(PowerUpType type)
        {
            // Matches on the enum member's name: PowerUpType.Shuffle becomes "Shuffle" and is
            // compared exactly against each item's type text. The first match wins. PowerUps must
            // already be applied.
            string typeStr = "" + type;
            for (int i = 0; i < PowerUps.Length; i++)
            {
                var item = PowerUps[i];
                if (item.type.Equals(typeStr))
                {
                    return item;
                }
            }

            return null;
        }
    }
}
