/*
 * Holds server-supplied game settings in public static fields and fills them from a StaticModel.
 * ApplyConstantsStatic walks the model's Constants and passes each name/value pair to
 * ApplyConstatValue. That method matches the name against a fixed set of keys and parses the text
 * into the matching field. It then walks PowerUps and passes each type/id pair to
 * ApplyPowerUpValues, which writes the id into PowerUpConsts. Because all state is static, every
 * reader sees what the last call wrote, and a field keeps its default of 0 or null until some call
 * supplies its key.
 */
using Modules.App.Models;



namespace Modules.App.Services.Network.Data
{
    public class ConstantStatic
    {        
        public static int LevelCompletionStatGoalReached;
        public static int LevelCompletionStateNoMoreMoves;
        public static int LevelCompletionStateLevelLeaved;
        public static int TutorialCompletionStateCompleted;
        public static int TutorialCompletionStateLeaved;
        public static int RegisterLivesCount;
        public static int MaxLivesCount;
        /// <summary>
        /// One timer per LIVE_n_REGENERATION_TIMER key, with n from 1 to 5; each is parsed as int,
        /// so a value outside the int range makes the parse throw.
        /// </summary>
        public static int Live1RegenerationTimer;
        public static int Live2RegenerationTimer;
        public static int Live3RegenerationTimer;
        public static int Live4RegenerationTimer;
        public static int Live5RegenerationTimer;
        public static int RegisterGoldCount;
        public static int TutorialTypeSoft;
        public static int TutorialTypeHard;
        public static int SocialGiftExp;
        public static int SocialInviteExp;
        public static int SocialGiftLife;
        public static int FullLifesRestoreCost;
        public static int MovesRestoreCost;
        public static int MovesRestoreCount;
        /// <summary>
        /// These three are copied verbatim from the *_1 image keys with no parsing, so any string,
        /// including an empty one, is stored as given.
        /// </summary>
        public static string LanmezaMsgImageGIFT;
        public static string LanmezaMsgImageINVITE;
        public static string LanmezaMsgImageTEASE;
        /// <summary>
        /// The two cooldowns are parsed as long, while the limits stored beside them are int.
        /// </summary>
        public static long SocialGiftCooldown;
        public static long SocialGiftTimeStamp;
        public static int SocialGiftLimit;
        public static long SocialInviteCooldown;
        public static long SocialInviteTimeStamp;
        public static int SocialInviteLimit;
        public static int InAppPlatformAndroid;
        public static int InAppPlatformIos;
        public static string AppStoreLink;
        public static string GoogleStoreLink;

        /// <summary>
        /// Precondition: when staticData is not null, its Constants and PowerUps arrays must both
        /// be non-null, because their Length is read without a check. Constants are applied before
        /// power-ups. The two loops write disjoint sets of fields, so this order does not change
        /// the final values.
        /// </summary>
        public static void ApplyConstantsStatic(StaticModel staticData)
        {
            // A null model is ignored, and every field keeps its current value, including values
            // written by an earlier call.
            if (staticData == null)
            {
                return;
            }

            // Entries are applied in array order, so a name that appears twice ends with the later
            // value. A parse failure throws out of this loop, which leaves earlier entries applied
            // and later entries, plus all power-ups, unapplied.
            for (var idx = 0; idx < staticData.Constants.Length; idx++)
            {
                var constant = staticData.Constants[idx];

                ApplyConstatValue(constant.name, constant.value);
            }

            for (var idx = 0; idx < staticData.PowerUps.Length; idx++)
            {
                var powerUpRaw = staticData.PowerUps[idx];
                // type selects the PowerUpConsts field and id is the value stored; for example, an
                // entry with type "Shuffle" and id 5 sets PowerUpConsts.Shuffle to 5.
                ApplyPowerUpValues(powerUpRaw.type, powerUpRaw.id);
            }
        }


        static void ApplyPowerUpValues(string key, int value)
        {
            // Matching is exact and case-sensitive, and a type outside these five names is skipped
            // without error.
            switch (key) {
                case "RemoveOne":
                    PowerUpConsts.RemoveOne = value;
                    break;

                case "RemoveLine":
                    PowerUpConsts.RemoveLine = value;
                    break;

                case "SwapTwo":
                    PowerUpConsts.SwapTwo = value;
                    break;

                case "Remove3Area3x3":
                    PowerUpConsts.Remove3Area3x3 = value;
                    break;

                case "Shuffle":
                    PowerUpConsts.Shuffle = value;
                    break;
            }
        }

        private static int parseInt(string value)
        {
            // int.Parse uses the current culture and throws FormatException on non-numeric text,
            // ArgumentNullException on null, and OverflowException outside the int range, as with
            // "3000000000".
            return int.Parse(value);
        }

        private static long parseLong(string value)
        {
            // Follows the same failure rules as parseInt but with the wider long range, so
            // "3000000000" parses here.
            return long.Parse(value);
        }

        static void ApplyConstatValue(string key, string value)
        {
            // Keys are compared exactly, and an unrecognised name is skipped without error. The
            // value is parsed only after its key matches, so bad text under an unknown key never
            // throws. For example, name "MAX_LIVES_COUNT" with value "5" sets MaxLivesCount to 5.
            switch (key)
            {
                case "LEVEL_COMPLETION_STATE_GOAL_REACHED":
                    LevelCompletionStatGoalReached = parseInt(value);
                    break;

                case "LEVEL_COMPLETION_STATE_NO_MORE_MOVES":
                    LevelCompletionStateNoMoreMoves = parseInt(value);
                    break;

                case "LEVEL_COMPLETION_STATE_LEVEL_LEAVED":
                    LevelCompletionStateLevelLeaved = parseInt(value);
                    break;

                case "TUTORIAL_COMPLETION_STATE_COMPLETED":
                    TutorialCompletionStateCompleted = parseInt(value);
                    break;

                case "TUTORIAL_COMPLETION_STATE_LEAVED":
                    TutorialCompletionStateLeaved = parseInt(value);
                    break;

                case "REGISTER_LIVES_COUNT":
                    RegisterLivesCount = parseInt(value);
                    break;

                case "REGISTER_GOLD_COUNT":
                    RegisterGoldCount = parseInt(value);
                    break;

                case "MAX_LIVES_COUNT":
                    MaxLivesCount = parseInt(value);
                    break;

                case "LIVE_1_REGENERATION_TIMER":
                    Live1RegenerationTimer = parseInt(value);
                    break;

                case "LIVE_2_REGENERATION_TIMER":
                    Live2RegenerationTimer = parseInt(value);
                    break;

                case "LIVE_3_REGENERATION_TIMER":
                    Live3RegenerationTimer = parseInt(value);
                    break;

                case "LIVE_4_REGENERATION_TIMER":
                    Live4RegenerationTimer = parseInt(value);
                    break;

                case "LIVE_5_REGENERATION_TIMER":
                    Live5RegenerationTimer = parseInt(value);
                    break;

                case "TUTORIAL_TYPE_SOFT":
                    TutorialTypeSoft = parseInt(value);
                    break;

                case "TUTORIAL_TYPE_HARD":
                    TutorialTypeHard = parseInt(value);
                    break;

                case "SOCIAL_GIFT_SOCIAL_EXP_REWARD":
                    SocialGiftExp = parseInt(value);
                    break;

                case "SOCIAL_INVITE_SOCIAL_EXP_REWARD":
                    SocialInviteExp = parseInt(value);
                    break;

                case "SOCIAL_GIFT_LIFE_REWARD":
                    SocialGiftLife = parseInt(value);
                    break;

                case "FULL_LIFES_RESTORE_COST":
                    FullLifesRestoreCost = parseInt(value);
                    break;

                case "MOVES_RESTORE_COST":
                    MovesRestoreCost = parseInt(value);
                    break;

                case "MOVES_RESTORE_COUNT":
                    MovesRestoreCount = parseInt(value);
                    break;

                case "LANMEZA_MSG_IMAGE_GIFT_1":
                    LanmezaMsgImageGIFT = value;
                    break;

                case "LANMEZA_MSG_IMAGE_INVITE_1":
                    LanmezaMsgImageINVITE = value;
                    break;

                case "LANMEZA_MSG_IMAGE_TEASE_1":
                    LanmezaMsgImageTEASE = value;
                    break;

                case "SOCIAL_GIFT_COOLDOWN":
                    SocialGiftCooldown = parseLong(value);
                    break;

                case "SOCIAL_GIFT_LIMIT":
                    SocialGiftLimit = parseInt(value);
                    break;

                case "SOCIAL_INVITE_COOLDOWN":
                    SocialInviteCooldown = parseLong(value);
                    break;

                case "SOCIAL_INVITE_LIMIT":
                    SocialInviteLimit = parseInt(value);
                    break;

                case "INAPP_PLATFORM_ANDROID":
                    InAppPlatformAndroid = parseInt(value);
                    break;

                case "INAPP_PLATFORM_IOS":
                    InAppPlatformIos = parseInt(value);
                    break;

                case "APP_STORE_LINK":
                    AppStoreLink = value;
                    break;

                case "GOOGLE_PLAY_LINK":
                    GoogleStoreLink = value;
                    break;

            }
        }
    }
}
