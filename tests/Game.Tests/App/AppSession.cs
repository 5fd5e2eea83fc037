using System.IO;
using Host;
using Host.Scenes;
using Modules.App.Context.Inject;
using Modules.App.Services.State.Types;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using AppScenes = Modules.App.Models.Types.Const.AppScenes;

namespace Game.Tests.App
{
    /// <summary>The game started as the host starts it: the scenes registered, Preloader loaded, frames run.</summary>
    sealed class AppSession
    {
        public AppContextInject Inject;

        /// <summary>What the servers' stand-in logs: a line for each request it answered, e.g. "POST level_record -> 200 {...}".</summary>
        public static readonly System.Collections.Generic.List<string> Requests = new System.Collections.Generic.List<string>();

        public static bool Received(string command)
        {
            lock (Requests) return Requests.Exists(line => line.StartsWith("POST " + command + " -> 200"));
        }

        /// <summary>The servers' stand-in on a free loopback port, for the session started next; disposing it stops it.</summary>
        public static Servers StartServers()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var servers = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet", "Servers.dll " + port)
            {
                WorkingDirectory = System.AppContext.BaseDirectory, RedirectStandardOutput = true, UseShellExecute = false,
            });
            var started = new System.Threading.ManualResetEventSlim();
            Requests.Clear();
            servers.OutputDataReceived += (sender, line) =>
            {
                lock (Requests) if (line.Data != null) Requests.Add(line.Data);
                started.Set();
            };
            servers.BeginOutputReadLine();
            started.Wait();
            PreloaderSceneBuilder.ServerUrl = "http://127.0.0.1:" + port;
            return new Servers { Process = servers };
        }

        public sealed class Servers : System.IDisposable
        {
            internal System.Diagnostics.Process Process;

            public void Dispose()
            {
                Process.Kill();
                Process.Dispose();
            }
        }

        /// <summary>Starts the game; with keepData, on the device's data of the run before (a second start).</summary>
        public static AppSession Start(bool keepData = false)
        {
            Runtime.Reset();
            Host.Device.Network(true);
            if (!keepData) Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
            Scenes.Register();
            SceneManager.LoadSceneAsync(AppScenes.Preloader, LoadSceneMode.Single);
            var session = new AppSession();
            Assert.True(Runtime.RunUntil(() => session.State == StateType.Menu, 300));
            return session;
        }

        /// <summary>A first run that plays as guest: both guest dialogs answered yes, into level 1.</summary>
        public static AppSession StartAsGuest()
        {
            var app = Start();
            Runtime.RunUntil(() => false, 200);
            Device.Tap("UI/menuWindow/PlayGuestButton");
            Assert.True(Runtime.RunUntil(() => MNP.OpenDialogs == 1, 100));
            Device.Answer(MNDialogResult.YES);
            Assert.True(Runtime.RunUntil(() => MNP.OpenDialogs == 1, 100));
            Device.Answer(MNDialogResult.YES);
            Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
            return app;
        }

        /// <summary>Plays the level to its end: the tutorial's Next taps, and a swipe on a possible step at each turn.</summary>
        public void PlayToEnd()
        {
            var controller = Inject.GameController;
            int turns = 0;
            controller.GameEventScope.PlayerTurnStartedSignal.AddListener((turn, tutorial) => turns = turn);
            bool finished = false;
            controller.GameEventScope.GameFinishedSignal.AddListener(target => finished = true);
            int played = 0;
            for (int i = 0; i < 100 && !finished; i++)
            {
                var next = Host.Device.Find("UI/tutorialPopup/contentPanel/NextButton");
                if (next != null && next.activeInHierarchy) { Host.Device.Tap("UI/tutorialPopup/contentPanel/NextButton"); Frames(30); continue; }
                Runtime.RunUntil(() => turns > played || finished, 600);
                if (finished) break;
                // A wait that ran out mid-cascade or over a stuck board finds no step to swipe yet.
                if (controller.CoreConfigurator.loop.possibleSteps().Count == 0) { Frames(30); continue; }
                played = turns;
                var hint = Host.Device.Hint().Split(' ');
                Host.Device.Swipe(int.Parse(hint[0]), int.Parse(hint[1]), hint[2]);
                Frames(10);
            }
            Assert.True(finished);
        }

        Modules.App.Context.AppContext Context
        {
            get { return Object.FindObjectOfType<Modules.App.Context.AppContext>(); }
        }

        public StateType State
        {
            get
            {
                var context = Context;
                if (context == null || context.AppContextInject == null || context.AppServiceScope.StateManager == null) return StateType.None;
                Inject = context.AppContextInject;
                var current = Inject.StateManager.CurrentState;
                return current == null ? StateType.None : current.StateType;
            }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++) Runtime.Frame();
        }

        /// <summary>The device's back key.</summary>
        public void Back()
        {
            Input.PressKey(KeyCode.Escape);
            Frames(2);
        }
    }
}
