/*
 * Wraps the localization library for text lookup and right-to-left checks, and provides name
 * helpers: detecting right-to-left characters, reversing a name for display and rejecting names
 * with certain symbols.
 */
namespace Modules.App.Services.Localization
{
    using I2.Loc;
    using Modules.App.Services.Base;

    public class LocalizationService : ServiceBase
    {
		/// <summary>
		/// Fallback text, so Get never returns null or empty to callers.
		/// </summary>
		private static readonly string NoText = "NO_TEXT";

        public LocalizationService()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public string Get(string key)
        {
            // Looks up the key in the localization library's current language.
            string value = ScriptLocalization.Get(key);

            return string.IsNullOrEmpty(value) ? NoText : value;
        }

        /// <summary>
        /// Delegates to the library, which decides from the language name or code it is given.
        /// </summary>
        public bool IsRTL(string lang)
        {
            return LocalizationManager.IsRTL(lang);
        }

        /// <summary>
        /// Returns true at the first character that matches; an empty name returns false, and a
        /// null name throws on Length.
        /// </summary>
        public bool IsRTLName(string name)
        {
            int len = name.Length;
            char[] chars = name.ToCharArray(0, len);

            for(int i = 0; i < len; ++i)
            {
                if (this.IsRandAlCat(chars[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reverses by UTF-16 code units, e.g. "abc" becomes "cba"; when isRTL is false the same
        /// string is returned.
        /// </summary>
        public string ReverseName(string name, bool isRTL)
        {
            string result = string.Empty;

            if (isRTL)
            {
                int len = name.Length;
                char[] chars = name.ToCharArray(0, len);
                for (int i = len - 1; i >= 0; --i)
                {
                    result += chars[i];
                }
            }
            else
            {
                result = name;
            }

            return result;
        }

        /// <summary>
        /// Rejects any name containing '#', '&amp;' or '@'; an empty name passes.
        /// </summary>
        public static bool IsSupportedName(string name)
        {
            int len = name.Length;
            char[] chars = name.ToCharArray(0, len);
            for (int i = 0; i < len; ++i)
            {
                if (chars[i] == '#')
                {
                    return false;
                }
				if (chars[i] == '&')
				{
					return false;
				}
				if (chars[i] == '@')
				{
					return false;
				}
			}
            return true;
        }   

        // Refer: https://help.lanmeza.com/hc/en-us/articles/202775313-I-just-joined-Lanmeza-but-can-t-sign-in-
        // Hebrew text is from 1488 to 1514. Arabic text is from 1569 to 1610. Characters 1611 to 1631 represent numbers and punctuation marks in Arabic.
        bool IsRandAlCat(char c)
        {
            // A single boolean test against fixed code-unit values and ranges; adding a script
            // means adding a clause here.
            return  
                // Arabic
                (c == 1470) || (c == 1472) || (c == 1475) || (c == 1478) || (c >= 1488 && c<= 1514) || (c >= 1520 && c <= 1524) || 
                (c == 1544) || (c == 1547) || (c == 1549) || (c == 1563) || (c >= 1566 && c <= 1610) || (c >= 1645 && c <= 1647) || (c >= 1649 && c <= 1749) || 
                (c >= 1765 && c <= 1766) || (c >= 1774 && c <= 1775) || (c >= 1786 && c <= 1805) || (c == 1808) || (c >= 1810 && c <= 1839) || (c >= 1869 && c <= 1957) || 
                (c == 1969) || (c >= 1984 && c <= 2026) || (c >= 2036 && c <= 2037) || (c == 2042) || (c >= 2048 && c <= 2069) || (c == 2074) || (c == 2084) || 
                (c == 2088) ||  (c >= 2096 && c <= 2110) || (c >= 2112 && c <= 2136) || (c == 2142) ||
                 
                // Arabic extended
                (c == 8207) || (c == 64285) || (c >= 64287 && c <= 64296) || (c >= 64298 && c <= 64310) || (c >= 64312 && c <= 64316) || (c == 64318) || (c >= 64320 && c <= 64321) || 
                (c >= 64323 && c <= 64324) || (c >= 64326 && c <= 64449) || (c >= 64467 && c <= 64829) || (c >= 64848 && c <= 64911) || (c >= 64914 && c <= 64967) || 
                (c >= 65008 && c <= 65020) || (c >= 65136 && c <= 65140) || (c >= 65142 && c <= 65276) || (c >= 67584 && c <= 67589) || (c == 67592) || 
                (c >= 67594 && c <= 67637) || (c >= 67639 && c <= 67640) || (c == 67644) || (c >= 67647 && c <= 67669) || (c >= 67671 && c <= 67679) || 
                (c >= 67840 && c <= 67867) || (c >= 67872 && c <= 67897) || (c == 67903) || (c == 68096) || (c >= 68112 && c <= 68115) || (c >= 68117 && c <= 68119) || 
                (c >= 68121 && c <= 68147) || (c >= 68160 && c <= 68167) || (c >= 68176 && c <= 68184) || (c >= 68192 && c <= 68223) || (c >= 68352 && c <= 68405) || 
                (c >= 68416 && c <= 68437) || (c >= 68440 && c <= 68466) || (c >= 68472 && c <= 68479); 

        }
    }
}
