using System;
using System.IO;
using UnityEngine;

namespace Common.Utils
{
    /// <summary>
    /// The application's log: a line goes to the console while LogEnabled is set, and is also
    /// appended to log.txt under the persistent data path while LogToFileEnabled is set.
    /// </summary>
    public static class DebugUtils
    {
        public static bool LogEnabled { get; set; }

        public static bool LogToFileEnabled { get; set; }

        public static void Log(string message, DebugGroup group = DebugGroup.Other)
        {
            string line = string.Format("[{0}] {1}", group, message);
            if (LogEnabled)
            {
                Debug.Log(line);
            }
            if (LogToFileEnabled)
            {
                File.AppendAllText(Path.Combine(Application.persistentDataPath, "log.txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + line + Environment.NewLine);
            }
        }
    }
}
