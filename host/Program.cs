// Host: the start. Starts the servers' stand-in when nothing answers on its port, then plays the Unity player's part:
// registers the scene builders, loads the Preloader scene (or the scene named on the command line; scenes named after it,
// such as the developer's DevTests, are loaded beside it once it has run its first seconds) and runs frames at a fixed
// step until Application.Quit or the end of its input.
// Each line of standard input stands for the device (see Commands); what the game shows is logged.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using Host.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;
using AppScenes = Modules.App.Models.Types.Const.AppScenes;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var scenes = new System.Collections.Generic.List<string>();
            int port = 5080;
            string data = Path.Combine(System.AppContext.BaseDirectory, "player");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--device") SystemInfo.deviceUniqueIdentifier = args[++i];
                else scenes.Add(args[i]);
            }

            using var servers = StartServers(port);
            Directory.CreateDirectory(data);
            Application.persistentDataPath = data;
            PreloaderSceneBuilder.ServerUrl = "http://127.0.0.1:" + port;
            Scenes.Scenes.Register();
            var monitor = new Monitor(Console.Out);
            SceneManager.LoadSceneAsync(scenes.Count > 0 ? scenes[0] : AppScenes.Preloader, LoadSceneMode.Single);
            Run(monitor, 3f);
            for (int i = 1; i < scenes.Count; i++)
            {
                SceneManager.LoadSceneAsync(scenes[i], LoadSceneMode.Additive);
                Run(monitor, 1f);
            }

            string line;
            while (!Application.Quitting && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                try { Run(monitor, Command(line.Trim().Split(' '))); }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("! " + e.Message); }
            }
            if (servers != null) servers.Kill();
            return 0;
        }

        /// <summary>The servers' stand-in on the port, started when nothing answers there (null: one runs already).</summary>
        static Process StartServers(int port)
        {
            if (Answers(port)) return null;
            var servers = Process.Start(new ProcessStartInfo("dotnet", "Servers.dll " + port) { WorkingDirectory = System.AppContext.BaseDirectory });
            for (int i = 0; i < 100 && !Answers(port); i++) System.Threading.Thread.Sleep(100);
            return servers;
        }

        static bool Answers(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port)) return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>Runs frames for the given seconds of game time, logging what changes.</summary>
        public static void Run(Monitor monitor, float seconds)
        {
            for (float t = 0; t < seconds && !Application.Quitting; t += Runtime.FrameStep)
            {
                Runtime.Frame();
                monitor.Check();
            }
        }

        /// <summary>Does what an input line says and gives the seconds of game time to run after it.</summary>
        static float Command(string[] words)
        {
            switch (words[0])
            {
                case "tap":
                    if (words.Length == 3) Device.Tap(int.Parse(words[1]), int.Parse(words[2]));
                    else Device.Tap(words[1]);
                    return 1f;
                case "swipe": Device.Swipe(int.Parse(words[1]), int.Parse(words[2]), words[3]); return 3f;
                case "pan": Device.Pan(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); return 1f;
                case "pinch": Device.Pinch(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); return 1f;
                case "doubletap": Device.DoubleTap(); return 1f;
                case "back": Device.Back(); return 1f;
                case "dialog": Device.Answer((MNDialogResult)Enum.Parse(typeof(MNDialogResult), words[1], true)); return 1f;
                case "link": Device.OpenLink(words[1]); return 2f;
                case "network": Device.Network(words[1] == "on"); return 1f;
                case "account": Device.MessagingAccount = words[1] == "none" ? null : words[1]; return 0f;
                case "wait": return float.Parse(words[1], CultureInfo.InvariantCulture);
                default: throw new ArgumentException("Unknown input: " + string.Join(" ", words));
            }
        }
    }
}
