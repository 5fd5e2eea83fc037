/*
 * Serializable hint timing: an enable flag, a delay after the last activity, and an interval time.
 */
using System;

namespace Modules.Game.Core.Data.Objects.Settings
{
    [Serializable]
    public class HintsSettings
    {
        public bool IsEnabled;
        public float LastActivityDelay;
        public float IntervalTime;
    }
}
