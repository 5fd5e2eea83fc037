/*
 * Holds the string keys that screens and notifications pass to the localization service to look up
 * displayed text, grouped by screen.
 */
namespace Modules.App.Services.Const 
{ 
    public class AppTexts
    {
        /// <summary>
        /// Used verbatim as the notification title; CreateNotification does not look it up.
        /// </summary>
        public static readonly string Game_Title = "Lanmeza Diamond Rush";

        //Notifications
        public static readonly string Notifications_FirstRetentionMessageKey = "push_d2";
        /// <summary>
        /// Localized by LocalizationService.Get; an unknown key comes back as its fallback text
        /// rather than an error.
        /// </summary>
        public static readonly string Notifications_SecondRetentionMessageKey = "push_d7";
        /// <summary>
        /// Shown only when the single-life delay is over 30 seconds and differs from the full
        /// refill delay.
        /// </summary>
        public static readonly string Notifications_LifeRestoredMessageKey = "push_life_refill";
        /// <summary>
        /// Scheduled on every life-timer update, whatever the delay.
        /// </summary>
        public static readonly string Notifications_AllLifesRestoredMessageKey = "push_life_full";

        public static readonly string NoPossibleMoves_Title = "nmm_title";
        public static readonly string NoPossibleMoves_Message = "nmm_desc";

        //Goals
        public static readonly string GoalReinforcement_Title = "grs_title";
        /// <summary>
        /// Goal texts come in two parallel sets, one here and one for the level target popup, with
        /// the same four goal kinds under different key prefixes.
        /// </summary>
        public static readonly string GoalReinforcement_ClearFloor = "grs_base";
        public static readonly string GoalReinforcement_BottomRow = "grs_bottom";
        public static readonly string GoalReinforcement_Recipe = "grs_set";
        public static readonly string GoalReinforcement_HighScore = "grs_score";

        //Level Target popup

        public static readonly string LevelTarget_Title = "pl_title";
        public static readonly string LevelTargetGoal_ClearFloor = "pl_base";
        public static readonly string LevelTargetGoal_BottomRow = "pl_bottom";
        public static readonly string LevelTargetGoal_Recipe = "pl_set";
        public static readonly string LevelTargetGoal_HighScore = "pl_score";
        /// <summary>
        /// Lose and win messages share the level target popup with the goal keys above.
        /// </summary>
        public static readonly string LevelTargetLose_Message = "all_desc";
        public static readonly string LevelTargetWin_Message = "alv_desc";

        //Lanmeza connect

        public static readonly string NoLanmezaConnection_Title = "nvc_title";
        /// <summary>
        /// Each of these connection popups uses a title, message and button key triple.
        /// </summary>
        public static readonly string NoLanmezaConnection_Message = "nvc_desc";
        public static readonly string NoLanmezaConnection_Button = "nvc_button";

        public static readonly string LanmezaLogin_Title = "vcs2_title";
        public static readonly string LanmezaLogin_Message = "vcs2_desc";
        public static readonly string LanmezaLogin_Button = "vcs2_button";

        public static readonly string LanmezaConnectionFailed_Title = "vcf_title";
        public static readonly string LanmezaConnectionFailed_Message = "vcf_desc";
        public static readonly string LanmezaConnectionFailed_Button = "vcf_button";

        /// <summary>
        /// Two variants of the guest login popup, each with a login and a guest button key.
        /// </summary>
        public static readonly string LanmezaGuestLogin1_Title = "glc1_title";
        public static readonly string LanmezaGuestLogin1_Desc = "glc1_desc";
        public static readonly string LanmezaGuestLogin1_ButtonLogin = "glc1_button1";
        public static readonly string LanmezaGuestLogin1_ButtonGuest = "glc1_button2";
        public static readonly string LanmezaGuestLogin2_Title = "glc2_title";
        public static readonly string LanmezaGuestLogin2_Desc = "glc2_desc";
        public static readonly string LanmezaGuestLogin2_ButtonLogin = "glc2_button1";
        public static readonly string LanmezaGuestLogin2_ButtonGuest = "glc2_button2";

        //DailyBonus
        public static readonly string DailyBonus_TodayPrize_Bat = "db_bats";
        public static readonly string DailyBonus_TodayPrize_Boer = "db_boer";
        public static readonly string DailyBonus_TodayPrize_Paw = "db_paw";
        public static readonly string DailyBonus_TodayPrize_TNT = "db_box";
        public static readonly string DailyBonus_TodayPrize_Pick = "db_pick";
        public static readonly string DailyBonus_TodayPrize_Coins = "db_coins";

        //Resource Life
        public static readonly string ResourceLife_LabelFull = "lp_full";

        //Social Activity
        public static readonly string SocialActivity_InviteTabMessage = "fp_desc";
        /// <summary>
        /// Separate description keys for the invite and gift tabs.
        /// </summary>
        public static readonly string SocialActivity_GiftTabMessage = "fp_desc2";
        public static readonly string BeatedFriends_You_Beated = "tp_top_friend1";
        public static readonly string BeatedFriends_Top_Friends = "tp_top_friend2";

        // Tutorial
        public static readonly string Tutorial_KeyTemplate = "tl{0}_{1}";

        //PowerupPurchaseWidget
        public static readonly string PowerupPurchase_Bats = "ppp_bats";
        public static readonly string PowerupPurchase_BatsDescription = "ppp_bats_desc";
        /// <summary>
        /// Field names and key wording differ here, so search by key value when matching
        /// translations.
        /// </summary>
        public static readonly string PowerupPurchase_Boer = "ppp_steel";
        public static readonly string PowerupPurchase_BoerDescription = "ppp_steel_desc";
        public static readonly string PowerupPurchase_Paw = "ppp_paw";
        public static readonly string PowerupPurchase_PawDescription = "ppp_paw_desc";
        public static readonly string PowerupPurchase_Pick = "ppp_pick";
        public static readonly string PowerupPurchase_PickDescription = "ppp_pick_desc";
        public static readonly string PowerupPurchase_TNT = "ppp_tnt";
        public static readonly string PowerupPurchase_TNTDescription = "ppp_tnt_desc";
        /// <summary>
        /// Shared free label for the purchase widget.
        /// </summary>
        public static readonly string PowerupPurchase_Free = "ppp_free";

        //RewardPopup
        public static readonly string Reward_TutorialCoins_Title = "tl_fc_title";
        /// <summary>
        /// Title, description and button keys for the tutorial coin reward.
        /// </summary>
        public static readonly string Reward_TutorialCoins_Description = "tl_fc_desc";
        public static readonly string Reward_TutorialCoins_Button = "tl_fc_button2";

        public static readonly string RewardPopup_Gift_Title = "gpr_title";
        public static readonly string RewardPopup_General_Title = "rwp_fp_title";
        public static readonly string RewardPopup_General_Button = "rwp_fp_button";

        //Hints
        public static string Hint_PowerupShuffle = "ld_hint1";
        public static string Hint_Match5_L_T = "ld_hint2";
        public static string Hint_Match5CreateSuperBooster = "ld_hint3";
        public static string Hint_ComboBoosters = "ld_hint4";
        public static string Hint_PowerupRemove3Group3x3 = "ld_hint5";
        public static string Hint_PowerupRemoveOne = "ld_hint6";
        public static string Hint_PowerupSwapTwo = "ld_hint7";
        public static string Hint_PowerupRemoveLine = "ld_hint8";

        //Lanmeza texts
        public static string LanmezaMessage_SendGift_Button = "vm_gift_button";
        public static string LanmezaMessage_SendGift_Description = "vm_gift_desc";
        public static string LanmezaMessage_SendInvite_Button = "vm_invite_button";
        public static string LanmezaMessage_SendInvite_Desccription = "vm_invite_desc";
        public static string LanmezaMessage_SendBrag_Button = "vm_score_button";
        public static string LanmezaMessage_SendBrag_Desccription1 = "vm_score_desc1";
        public static string LanmezaMessage_SendBrag_Desccription2 = "vm_score_desc2";

        // Emoticons
        public static string EmoText1 = "ol_emotion1";
        public static string EmoText2 = "ol_emotion2";
        public static string EmoText3 = "ol_emotion3";
        public static string EmoText4 = "ol_emotion4";
        public static string EmoText5 = "ol_emotion5";

        /// <summary>
        /// Holds the same key values as FriendInviteError_Title and FriendInviteError_Desc, so both
        /// show the same text; changing one field does not change the other.
        /// </summary>
        public static string FriendPopup_Title = "fp_error_title";
        public static string FriendPopup_Desc = "fp_error_desc";

        // NoLanmeza popup
        public static string NoLanmezaPopup_Title = "nvp_title";
        public static string NoLanmezaPopup_Desc = "nvp_desc";
        public static string NoLanmezaPopup_Button1 = "nvp_button1";
        public static string NoLanmezaPopup_Button2 = "nvp_button2";

        public static string FriendInviteError_Title = "fp_error_title";
        public static string FriendInviteError_Desc = "fp_error_desc";
        /// <summary>
        /// Separate key pair for the blocked-message case.
        /// </summary>
        public static string FriendMessageError_Title = "fp_block_title";
        public static string FriendMessageError_Desc = "fp_block_desc";

        // Beated friends popup
        public static string PlayerName_You_Placeholder_LevelTarget = "hscr_user";
        /// <summary>
        /// Placeholder keys for the player's own name and a friend's name.
        /// </summary>
        public static string PlayerName_You_Placeholder = "tp_placeholder1";
        public static string FriendName_Placeholder = "tp_placeholder2";

        // Content locker
        public static string ContentLocker_Locked_Title = "clp_title";
        /// <summary>
        /// The locked state uses a title, message and friends-name placeholder; the unlocked
        /// message is split into two parts.
        /// </summary>
        public static string ContentLocker_Locked_Message = "clp_desc";
        public static string ContentLocker_Friends_Name_Placeholder = "clp_friends_name";
        public static string ContentLocker_Unlocked_Title = "clc_cmplt_title";
        public static string ContentLocker_Unlocked_Message_Part1 = "clp_cmplt_desc";
        public static string ContentLocker_Unlocked_Message_Part2 = "clp_cmplt_desc2";
    }
}
