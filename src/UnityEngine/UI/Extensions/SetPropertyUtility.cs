/*
 * Helpers that assign a new value through a ref only when it differs from the current one. They
 * return whether an assignment happened, so callers can skip follow-up work when nothing changed.
 */
namespace UnityEngine.UI.Extensions
{
    static internal class SetPropertyUtility
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // Compares each channel exactly, with no tolerance, so any float difference counts as
            // a change.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as equal, and a null current value with a non-null new value counts
            // as a change; otherwise the current value's Equals decides.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
