/*
 * Serializable pair of debug switches, one for logging and one for free swapping.
 */
using System;

namespace Modules.Game.Core.Data.Objects.Settings
{
    [Serializable]
    public class DebugSettings
    {
        public bool LogEnabled;
        public bool FreeSwapEnabled;
    }
}
