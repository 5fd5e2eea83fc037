/*
 * Names server request types as string constants. They cover per-platform login and registration,
 * a greeting and ping, purchases, tutorial and level records, social actions, cheat requests, and
 * two user utilities. Every value is a distinct short lowercase token, and names and tokens need
 * not agree in spelling: PurchaseLifes holds "purchase_live" while CheatLifes holds "cheat_lives".
 */
namespace Modules.App.Services.Network
{   
    public class NetworkRequests
    {
        /// <summary>
        /// The greeting token is just "hi", and GetCountryCode near the end holds "geo"; tokens
        /// like these cannot be derived from the constant names.
        /// </summary>
        public const string GreetingServer = "hi";
        public const string Login = "login";
        public const string LoginAndroid = "login_android";
        public const string LoginIos = "login_ios";
        public const string LoginLanmeza = "login_lanmeza";
        public const string Register = "register";
        public const string RegisterAndroid = "register_android";
        public const string RegisterIos = "register_ios";
        public const string RegisterLanmeza = "register_lanmeza";
        public const string Ping = "ping";
        public const string InappIos = "inapp_ios";
        public const string InappAndroid = "inapp_android";
        public const string TutorialRecord = "tutorial_record";
        public const string TutorialReward = "tutorial_reward";
        public const string LevelRecord = "level_record";
        public const string LevelConsumePowerUp = "level_consume_powerup";
        public const string PurchasePowerUp = "purchase_powerup";
        public const string PurchaseLifes = "purchase_live";
        public const string PurchaseMoves = "purchase_moves";

        /// <summary>
        /// Social tokens all start with "social_", but their word order does not follow the
        /// constant names; for example, RegisterSocialFriends holds "social_friends_register".
        /// </summary>
        public const string RegisterSocialFriends = "social_friends_register";
        public const string SocialRatingProgress = "social_rating_progress";
        public const string SocialRatingLevel = "social_rating_level";
        public const string SocialInvite = "social_invite";
        public const string SocialGiftSend = "social_gift_send";
        public const string SocialGiftAccept = "social_gift_accept";
        public const string SocialRewardClaim = "social_reward_claim";
        public const string GetSocialGiftList = "social_gift_list";

        /// <summary>
        /// Cheat tokens share the "cheat_" prefix; CheatSetLevelsProgress holds "cheat_level" and
        /// CheatResetProgress holds "cheat_reset".
        /// </summary>
        public const string CheatGold = "cheat_gold";
        public const string CheatLifes = "cheat_lives";
        public const string CheatSocial = "cheat_social";
        public const string CheatPowerups = "cheat_powerup";
        public const string CheatSetLevelsProgress = "cheat_level";
        public const string CheatResetProgress = "cheat_reset";
        public const string GetCountryCode = "geo";
        public const string SetUserName = "user_set_name";
    }

}
