/*
 * A user's whole state in one object: the user record plus arrays of tutorials, power-ups, levels,
 * friends, social gifts and rewards, with is_admin as an int.
 */
namespace Modules.App.Services.Network.Data
{
    public class GameState
    {
        public UserModel user_model;
        public TutorialItem[] user_tutorial;
        public TutorialReward[] user_tutorial_rewards;
        public UserPowerUpItem[] user_powerup;
        public LevelItem[] user_level;
        public FriendItem[] user_friends;
        public SocialGift[] social_gifts;
        public SocialReward[] social_rewards;
        public AcountConversion[] account_conversion;
        public int is_admin;
    }
}
