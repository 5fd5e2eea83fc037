/*
 * Names the keys of server settings as string constants. Each string is identical to a case label
 * in ConstantStatic.ApplyConstatValue, which matches on literal strings rather than on these
 * constants. Renaming a key in one place therefore needs the same change in the other, or that
 * setting is skipped without error.
 */
using UnityEngine;

namespace Modules.App.Services.Network.Data
{
	public class ConstantStaticKey {

        /// <summary>
        /// Constant names here differ from the ConstantStatic fields they feed. For example,
        /// LevelStateLose holds the key stored into LevelCompletionStateNoMoreMoves, and
        /// LevelStateCompleted holds the key for LevelCompletionStatGoalReached.
        /// </summary>
        public const string LevelStateCompleted = "LEVEL_COMPLETION_STATE_GOAL_REACHED";
        public const string LevelStateLose = "LEVEL_COMPLETION_STATE_NO_MORE_MOVES";
        public const string LevelStateLeave = "LEVEL_COMPLETION_STATE_LEVEL_LEAVED";
        public const string TutorialStateCompleted = "TUTORIAL_COMPLETION_STATE_COMPLETED";
        public const string TutorialStateLeaved = "TUTORIAL_COMPLETION_STATE_LEAVED";
        public const string RegisterLivesCount = "REGISTER_LIVES_COUNT";
        public const string MaxLivesCount = "MAX_LIVES_COUNT";
        public const string Live1Timer = "LIVE_1_REGENERATION_TIMER";
        public const string Live2Timer = "LIVE_2_REGENERATION_TIMER";
        public const string Live3Timer = "LIVE_3_REGENERATION_TIMER";
        public const string Live4Timer = "LIVE_4_REGENERATION_TIMER";
        public const string Live5Timer = "LIVE_5_REGENERATION_TIMER";
        public const string RegisterGoldCount = "REGISTER_GOLD_COUNT";
        public const string TutorialTypeSoft = "TUTORIAL_TYPE_SOFT";
        public const string TutorialTypeHard = "TUTORIAL_TYPE_HARD";
        public const string SocialGiftExp =  "SOCIAL_GIFT_SOCIAL_EXP_REWARD";
        public const string SocialInviteExp =  "SOCIAL_INVITE_SOCIAL_EXP_REWARD";
        public const string SocialGiftLife =  "SOCIAL_GIFT_LIFE_REWARD";
        public const string FullLifesRestoreCost = "FULL_LIFES_RESTORE_COST";
        public const string MovesRestoreCost = "MOVES_RESTORE_COST";
        public const string MovesRestoreCount = "MOVES_RESTORE_COUNT";
        /// <summary>
        /// The three image keys end in _1, and ConstantStatic stores their values as plain text
        /// rather than parsing them.
        /// </summary>
        public const string LanmezaMsgImageGIFT = "LANMEZA_MSG_IMAGE_GIFT_1";
        public const string LanmezaMsgImageINVITE = "LANMEZA_MSG_IMAGE_INVITE_1";
        public const string LanmezaMsgImageTEASE = "LANMEZA_MSG_IMAGE_TEASE_1";
        public const string SocialGiftCooldown = "SOCIAL_GIFT_COOLDOWN";
        public const string SocialGiftLimit = "SOCIAL_GIFT_LIMIT";
        public const string SocialInviteCooldown = "SOCIAL_INVITE_COOLDOWN";
        public const string SocialInviteLimit = "SOCIAL_INVITE_LIMIT";
        public const string InAppPlatformAndroid = "INAPP_PLATFORM_ANDROID";
        public const string InAppPlatformIos = "INAPP_PLATFORM_IOS";
        public const string AppStoreLink = "APP_STORE_LINK";
        public const string GoogleStoreLink = "GOOGLE_PLAY_LINK";
	}
}
