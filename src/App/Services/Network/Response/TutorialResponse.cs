/*
 * Tutorial payload with a timestamp and the user model, plus arrays of power-ups, tutorial items
 * and tutorial rewards.
 */
using Modules.App.Services.Network.Data;

namespace Modules.App.Services.Network.Response
{
    public class TutorialResponse
    {
        public long timestamp;
        public UserModel user_model;
        public UserPowerUpItem[] user_powerup;
        public TutorialItem[] user_tutorial;
        public TutorialReward[] user_tutorial_rewards;
    }
}
