// Stand-in for the I2 Localization plug-in: the localization source holds no translations, so a term is
// returned as it is.
using System.Collections.Generic;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        public static string Get(string term) { return term; }
    }

    public static class LocalizationManager
    {
        static readonly HashSet<string> RightToLeft = new HashSet<string> { "ar", "he", "fa", "ur" };

        public static bool IsRTL(string code) { return code != null && RightToLeft.Contains(code.ToLowerInvariant()); }
    }
}
