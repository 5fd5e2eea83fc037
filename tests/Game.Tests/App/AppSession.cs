using System.IO;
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

        /// <summary>The servers' stand-in on a free loopback port, for the session started next.</summary>
        public static System.Diagnostics.Process StartServers()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var servers = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet", "Servers.dll " + port)
            {
                WorkingDirectory = System.AppContext.BaseDirectory, RedirectStandardOutput = true, UseShellExecute = false,
            });
            servers.StandardOutput.ReadLine();
            PreloaderSceneBuilder.ServerUrl = "http://127.0.0.1:" + port;
            return servers;
        }

        public static AppSession Start()
        {
            Runtime.Reset();
            Host.Device.Network(true);
            Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
            Scenes.Register();
            SceneManager.LoadSceneAsync(AppScenes.Preloader, LoadSceneMode.Single);
            var session = new AppSession();
            Assert.True(Runtime.RunUntil(() => session.State == StateType.Menu, 300));
            return session;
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
