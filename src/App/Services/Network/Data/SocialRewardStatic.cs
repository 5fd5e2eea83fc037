/*
 * A social reward definition tied to a social experience entry: gold, lives, display texts and
 * power-ups.
 */
namespace Modules.App.Services.Network.Data
{
    public class SocialRewardStatic
    {
        public int id;
        public int social_exp_id;
        public int reward_gold;
        public int reward_life;

        public string title;
        public string description;
        public string tag;

        public RewardPowerUp[] powerup;
    }
}
