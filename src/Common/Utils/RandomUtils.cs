using UnityEngine;

namespace Common.Utils
{
    public static class RandomUtils
    {
        /// <summary>
        /// Random whole number from min to max; max itself is left out when excludeMax is set.
        /// </summary>
        public static int RandomInt(int min, int max, bool excludeMax)
        {
            return Random.Range(min, excludeMax ? max : max + 1);
        }
    }
}
