/*
 * Holds the string keys for the app's music tracks and sound effects. SoundService forwards a key
 * unchanged to SoundManager through PlaySfx or PlayMusic, and both of those drop null or empty
 * keys. The fields are static readonly rather than const, so callers read each value from this
 * class at run time instead of having it copied in at build time. Renaming a field changes only
 * its callers, but editing a string changes what reaches the sound manager.
 */
namespace Modules.App.Services.Audio.Const
{
    public class AppSounds
    {
        /// <summary>
        /// Most values are the field name in snake case, so LobbyMusic becomes lobby_music. The
        /// StarWinAppearance fields further down are the exception.
        /// </summary>
        public static readonly string LobbyMusic = "lobby_music";
        public static readonly string MapMusic = "map_music";
        public static readonly string GameMusic = "game_music";
        public static readonly string WinMusic = "win_music";
        public static readonly string LoseMusic = "lose_music";

        // Actions
        public static readonly string CorrectSwap = "correct_swap";
        public static readonly string IdleSwap = "idle_swap";
        public static readonly string ActiveMatch = "active_match";
        /// <summary>
        /// The eight numbered variants are separate fields with no collection over them. Code that
        /// picks one by number must map 1 to PassiveMatch1 through 8 to PassiveMatch8 itself, and
        /// there is no ninth.
        /// </summary>
        public static readonly string PassiveMatch1 = "passive_match_1";
        public static readonly string PassiveMatch2 = "passive_match_2";
        public static readonly string PassiveMatch3 = "passive_match_3";
        public static readonly string PassiveMatch4 = "passive_match_4";
        public static readonly string PassiveMatch5 = "passive_match_5";
        public static readonly string PassiveMatch6 = "passive_match_6";
        public static readonly string PassiveMatch7 = "passive_match_7";
        public static readonly string PassiveMatch8 = "passive_match_8";
        /// <summary>
        /// BaseDestruction and FreezeDestruction each come in three numbered variants, 1 to 3,
        /// while StoneDestruction, StopperDestruction, LockDestruction and PlagueDestruction have
        /// one key each.
        /// </summary>
        public static readonly string BaseDestruction1 = "base_destruction_1";
        public static readonly string BaseDestruction2 = "base_destruction_2";
        public static readonly string BaseDestruction3 = "base_destruction_3";
        public static readonly string FreezeDestruction1 = "freeze_destruction_1";
        public static readonly string FreezeDestruction2 = "freeze_destruction_2";
        public static readonly string FreezeDestruction3 = "freeze_destruction_3";
        public static readonly string StoneDestruction = "stone_destruction";
        public static readonly string StopperDestruction = "stopper_destruction";
        public static readonly string LockDestruction = "lock_destruction";
        public static readonly string PlagueDestruction = "plague_destruction";
        public static readonly string PlagueAppearance = "plague_appearance";
        public static readonly string FallingAppearance = "falling_appearance";
        public static readonly string FallingTeleport = "falling_teleport";
        public static readonly string FallingBounce = "falling_bounce";

        // Booster
        public static readonly string HVBoosterAppearance = "hv_booster_appearance";
        public static readonly string BBoosterAppearance = "b_booster_appearance";
        public static readonly string SBoosterAppearance = "s_booster_appearance";
        public static readonly string HVBoosterActivation = "hv_booster_activation";
        public static readonly string BBoosterActivation = "b_booster_activation";
        public static readonly string SBoosterActivation = "s_booster_activation";

        // Combo
        public static readonly string HVHVComboActivation = "hvhv_combo_activation";
        public static readonly string HVBComboActivation = "hvb_combo_activation";
        public static readonly string HVSComboActivation = "hvs_combo_activation";
        public static readonly string BBComboActivation = "bb_combo_activation";
        public static readonly string BSComboActivation = "bs_combo_activation";
        public static readonly string SSComboActivation = "ss_combo_activation";

        // Powerup
        public static readonly string PowerupEnabled = "powerup_enabled";
        public static readonly string PowerupCanceled = "powerup_canceled";
        /// <summary>
        /// The field is spelled PowerUp with a capital U, but its value uses powerup like its
        /// neighbours.
        /// </summary>
        public static readonly string PowerUpSelectionSuccess = "powerup_selection_success";
        public static readonly string RemoveOnePowerupActivation = "remove_one_powerup_activation";
        public static readonly string RemoveLinePowerupActivation = "remove_line_powerup_activation";
        public static readonly string Remove3GroupPowerupActivation = "remove_3_group_powerup_activation";
        public static readonly string ShufflePowerupActivation = "shuffle_powerup_activation";
        public static readonly string SwapPowerupActivation = "swap_powerup_activation";
        public static readonly string PossibleMatchHint = "possible_match_hint";
        public static readonly string Shuffling = "shuffling";

        public static readonly string EmotionalTextAppearance = "emotional_text_appearance";
        public static readonly string StarAppearance1 = "star_appearance_1";
        public static readonly string StarAppearance2 = "star_appearance_2";
        public static readonly string StarAppearance3 = "star_appearance_3";

        /// <summary>
        /// These three break the naming pattern: the value starts with app_win_star and has no
        /// underscore before the digit. This keeps them distinct from star_appearance_1 to
        /// star_appearance_3 above.
        /// </summary>
        public static readonly string StarWinAppearance1 = "app_win_star1";
        public static readonly string StarWinAppearance2 = "app_win_star2";
        public static readonly string StarWinAppearance3 = "app_win_star3";
        
        // Ui Action
        public static readonly string CommonClick = "common_click";
        public static readonly string CloseClick = "close_click";
        public static readonly string PopupOpen = "popup_open";
        public static readonly string PopupClose = "popup_close";
        public static readonly string BuyMoves = "buy_moves";
        public static readonly string PurchaseSuccess = "purchase_success";
        public static readonly string DailyBonus = "daily_bonus";
        public static readonly string LevelUnlocked = "level_unlocked";
        public static readonly string LevelStart = "level_start";
        public static readonly string LevelWin = "level_win";
        public static readonly string LevelLose = "level_lose";
    }
}
