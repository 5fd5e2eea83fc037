/*
 * String keys for sprites in the sprite library, grouped by screen area: in-game header and footer
 * backgrounds, coin shop images, reward and power-up purchase icons, and default avatars. Most
 * keys are written out in full. Only PowerupPurchaseTemplate is a format pattern that builds a key
 * from a name.
 */
namespace Modules.App.Services.Resource.Sprites.Const
{
    public class AppSprites 
    {
        #region Ingame Backgrounds
        
        /// <summary>
        /// Two footer keys are defined, against nine header keys.
        /// </summary>
        public static readonly string InGameBackFooter1 = "ingame_back_footer_1";
        public static readonly string InGameBackFooter2 = "ingame_back_footer_2";

        public static readonly string InGameBackHeader1 = "ingame_back_header_1";
        public static readonly string InGameBackHeader2 = "ingame_back_header_2";
        public static readonly string InGameBackHeader3 = "ingame_back_header_3";
        public static readonly string InGameBackHeader4 = "ingame_back_header_4";
        public static readonly string InGameBackHeader5 = "ingame_back_header_5";
        public static readonly string InGameBackHeader6 = "ingame_back_header_6";
        public static readonly string InGameBackHeader7 = "ingame_back_header_7";
        public static readonly string InGameBackHeader8 = "ingame_back_header_8";
        public static readonly string InGameBackHeader9 = "ingame_back_header_9";

        #endregion
        
        #region Shop Popup (In game)
        
        /// <summary>
        /// Five numbered coin images for the in-game shop popup, numbered 1 to 5 in the same name_N
        /// style.
        /// </summary>
        public static readonly string ShopPopupCoins1 = "shop_popup_coins_1";
        public static readonly string ShopPopupCoins2 = "shop_popup_coins_2";
        public static readonly string ShopPopupCoins3 = "shop_popup_coins_3";
        public static readonly string ShopPopupCoins4 = "shop_popup_coins_4";
        public static readonly string ShopPopupCoins5 = "shop_popup_coins_5";

        #endregion

        #region Reward Popup
  
        /// <summary>
        /// Reward keys start with reward_ and purchase keys with purchase_, so the same power-up
        /// has separate sprites for the reward popup and the purchase popup.
        /// </summary>
        public static readonly string RewardPowerupRemoveOne = "reward_powerup_remove_one";
        public static readonly string RewardPowerupRemoveLine = "reward_powerup_remove_line";
        public static readonly string RewardPowerupSwapTwo = "reward_powerup_swap_two";
        public static readonly string RewardPowerupRemove3Area3x3 = "reward_powerup_remove_3area3x3";
        public static readonly string RewardPowerupShuffle = "reward_powerup_shuffle";
        public static readonly string RewardCoins = "reward_coins";
        public static readonly string RewardLife = "reward_lives";
        
        #endregion
        
        #region Powerup Purchase
        
        /// <summary>
        /// Format pattern with one slot. string.Format(PowerupPurchaseTemplate, "shuffle") gives
        /// "purchase_powerup_shuffle", which equals PowerupPurchaseShuffle, so the fixed power-up
        /// keys below follow this pattern.
        /// </summary>
        public static readonly string PowerupPurchaseTemplate = "purchase_powerup_{0}";
        
        public static readonly string PowerupPurchaseRemoveOne = "purchase_powerup_remove_one";
        public static readonly string PowerupPurchaseRemoveLine = "purchase_powerup_remove_line";
        public static readonly string PowerupPurchaseSwapTwo = "purchase_powerup_swap_two";
        public static readonly string PowerupPurchaseRemove3Area3x3 = "purchase_powerup_remove_3area3x3";
        public static readonly string PowerupPurchaseShuffle = "purchase_powerup_shuffle";

        public static readonly string PurchaseLives = "purchase_lives";
        public static readonly string PurchaseMoves = "purchase_moves";
        #endregion
        
        #region Avatar default
        
        /// <summary>
        /// One default avatar key for the player and one shared by friends.
        /// </summary>
        public static readonly string AvatarDefaultPlayer = "avatar_default_player";
        public static readonly string AvatarDefaultFriends = "avatar_default_friends";
        
        #endregion
    }
}
