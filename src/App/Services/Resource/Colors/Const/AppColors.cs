/*
 * String keys for the color library, read through ColorProvider.Get. They come in nine numbered
 * tint and rim pairs. The two keys of a pair differ only in the word tint or rim, as in cat_tint_3
 * and cat_rim_3.
 */
namespace Modules.App.Services.Resource.Colors.Const
{
    public class AppColors
    {
        /// <summary>
        /// The keys are static readonly strings rather than const, so callers read their values at
        /// run time instead of having them compiled in.
        /// </summary>
        public static readonly string CatTint1 = "cat_tint_1";
        public static readonly string CatRim1 = "cat_rim_1";
        
        public static readonly string CatTint2 = "cat_tint_2";
        public static readonly string CatRim2 = "cat_rim_2";
        
        public static readonly string CatTint3 = "cat_tint_3";
        public static readonly string CatRim3 = "cat_rim_3";
        
        public static readonly string CatTint4 = "cat_tint_4";
        public static readonly string CatRim4 = "cat_rim_4";
        
        public static readonly string CatTint5 = "cat_tint_5";
        public static readonly string CatRim5 = "cat_rim_5";
        
        public static readonly string CatTint6 = "cat_tint_6";
        public static readonly string CatRim6 = "cat_rim_6";
        
        public static readonly string CatTint7 = "cat_tint_7";
        public static readonly string CatRim7 = "cat_rim_7";
        
        public static readonly string CatTint8 = "cat_tint_8";
        public static readonly string CatRim8 = "cat_rim_8";
        
        public static readonly string CatTint9 = "cat_tint_9";
        public static readonly string CatRim9 = "cat_rim_9";
    }
}
