namespace Common.Utils
{
    /// <summary>
    /// Area of the application a log line comes from; written in front of the line.
    /// </summary>
    public enum DebugGroup
    {
        Application,
        Cheats,
        IAP,
        Lanmeza,
        LocalNotification,
        Other,
        Server
    }
}
