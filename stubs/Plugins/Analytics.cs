// Stand-ins for the analytics plug-ins (DeltaDNA and Adjust): the SDKs start and record the events they are given in
// memory. Nothing is sent.
using System.Collections.Generic;

namespace DeltaDNA
{
    public static class Logger
    {
        public enum Level { DEBUG, INFO, WARNING, ERROR }
    }

    public class Singleton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }

    public class DDNA
    {
        public readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public string UserID { get; private set; }
        public bool HasStarted { get; private set; }

        /// <summary>
        /// Only userId is kept; the real SDK uses the key and both URLs to reach its collect and
        /// engage services.
        /// </summary>
        public void StartSDK(string environmentKey, string collectUrl, string engageUrl, string userId)
        {
            UserID = userId;
            HasStarted = true;
        }

        public void RecordEvent(string eventName, Dictionary<string, object> parameters)
        {
            if (HasStarted) Events.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, parameters));
        }
    }
}

namespace com.adjust.sdk
{
    public enum AdjustEnvironment { Sandbox, Production }

    public enum AdjustLogLevel { Verbose = 1, Debug, Info, Warn, Error, Assert, Suppress }

    public class AdjustConfig
    {
        public readonly string AppToken;

        /// <summary>
        /// The environment is dropped here; the real config keeps it.
        /// </summary>
        public AdjustConfig(string appToken, AdjustEnvironment environment) { AppToken = appToken; }
    }

    public class AdjustEvent
    {
        public readonly string EventToken;
        public double Revenue;
        public string Currency;

        public AdjustEvent(string eventToken) { EventToken = eventToken; }

        public void setRevenue(double amount, string currency)
        {
            Revenue = amount;
            Currency = currency;
        }
    }

    public static class Adjust
    {
        public static readonly List<AdjustEvent> Events = new List<AdjustEvent>();
        static AdjustConfig _config;

        public static void start(AdjustConfig config) { _config = config; }

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (_config != null) Events.Add(adjustEvent);
        }
    }
}
