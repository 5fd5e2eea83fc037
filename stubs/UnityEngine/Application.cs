// Stand-in for the Unity engine: Application (paths the host sets, Quit, OpenURL logged and handed to the device the
// host plays, URLOpened), Debug (prints to the console), SystemInfo, Screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string _persistentDataPath;

        /// <summary>
        /// Unity's persistentDataPath is read-only and set per platform; this stub adds a setter
        /// and by default creates game-data under the temp folder on first read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
                    Directory.CreateDirectory(_persistentDataPath);
                }
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; Directory.CreateDirectory(value); }
        }

        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; }

        public static bool Quitting { get; internal set; }

        /// <summary>The device that opens a URL (the host's); null when no device answers.</summary>
        public static Action<string> URLOpened;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            if (URLOpened != null) URLOpened(url);
        }

        /// <summary>
        /// Unity ends the player here; this stub only sets Quitting and keeps running.
        /// </summary>
        public static void Quit() { Quitting = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = Environment.MachineName + "-device";
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }
}
