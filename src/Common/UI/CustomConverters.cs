using System;

namespace Common.UI
{
    public static class CustomConverters
    {
        /// <summary>
        /// A duration in minutes as "mm:ss" (whole seconds, rounded up).
        /// </summary>
        public static string MinutesToTimeString(float minutes)
        {
            int seconds = (int)Math.Ceiling(Math.Max(0f, minutes) * 60f);
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }
    }
}
