/*
 * A power-up id and count that belong to one social reward.
 */
namespace Modules.App.Services.Network.Data
{
    public class RewardPowerUp
    {
        public int id;
        public int social_reward_id;
        public int powerup_id;
        public int powerup_count;
    }
}
