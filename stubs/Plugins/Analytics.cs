// Stand-ins for the analytics plug-ins (DeltaDNA and Adjust): the types the game's settings name. Nothing is sent.
namespace DeltaDNA
{
    public static class Logger
    {
        public enum Level { DEBUG, INFO, WARNING, ERROR }
    }
}

namespace com.adjust.sdk
{
    public enum AdjustEnvironment { Sandbox, Production }

    public enum AdjustLogLevel { Verbose = 1, Debug, Info, Warn, Error, Assert, Suppress }
}
