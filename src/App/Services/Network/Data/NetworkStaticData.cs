/*
 * Static server data tagged with static_version: admin device ids, products, power-ups, locations,
 * setting pairs, and social experience and reward tables.
 */
namespace Modules.App.Services.Network.Data
{
    public class NetworkStaticData
    {
        public int static_version;
        public string[] admin_devices;
        public InAppsItem[] inapps;
        public PowerUpItem[] powerups;
        public JourneyStatic[] locations;
        public ConstantStaticItem[] constants;
        public SocialItemStatic[] social_exp;
        public SocialRewardStatic[] social_rewards;
    }
}
