/*
 * Combined social payload with a timestamp and the user model, plus gift, reward and power-up
 * arrays and a single friend entry.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class SocialCommonResponse
    {
        public long timestamp;
        public UserModel user_model;
        public SocialGift[] social_gifts;
        public SocialReward[] social_rewards;
        public UserPowerUpItem[] user_powerups;
        public FriendItem user_friend_model;
    }
}
