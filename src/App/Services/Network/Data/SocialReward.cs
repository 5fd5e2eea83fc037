/*
 * A social reward granted to a user, with its timestamp, gold, lives and power-up grant.
 */
namespace Modules.App.Services.Network.Data
{
    public class SocialReward
    {
        public int id;
        public int user_id;
        public int social_reward_id;
        public long timestamp;
        public int gold;
        public int life;
        public int powerup_id;
        public int powerup_count;
    }
}
