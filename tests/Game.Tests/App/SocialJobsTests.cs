using Host;
using Modules.App.Services.State.Types;
using Modules.App.View.UI.Popups;
using Modules.Map;
using UnityEngine;
using Xunit;

namespace Game.Tests.App
{
    public class SocialJobsTests
    {
        /// <summary>A first run that connects the messaging account from the menu, wins level 1 and goes to the map.</summary>
        static AppSession ConnectedPlayerOnTheMap(string account)
        {
            Device.MessagingAccount = account;
            var app = AppSession.Start();
            Runtime.RunUntil(() => false, 200);
            Device.Tap("UI/menuWindow/ConnectButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
            app.PlayToEnd();
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 900));
            Device.Tap("UI/levelTargetPopup/buttonsPanel/NextButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
            return app;
        }

        // A contact who plays the game and has won level 1 stands on the map at level 2, the level they reached.
        [Fact]
        public void AFriendStandsOnTheMapAtTheLevelTheyReached()
        {
            using var servers = AppSession.StartServers();
            try
            {
                ConnectedPlayerOnTheMap("u2");
                ConnectedPlayerOnTheMap("u1");
                Runtime.RunUntil(() => false, 60);
                var nodes = Object.FindObjectOfType<MapController>().Nodes;
                Assert.Equal("u2", nodes[1].Friend.Id);
                Assert.Null(nodes[2].Friend);
            }
            finally
            {
                servers.Kill();
                Device.MessagingAccount = "u1";
            }
        }

        // A sign-in whose token the messaging app's server refuses falls back to a guest: the connection-failed popup, no
        // token kept.
        [Fact]
        public void ARefusedTokenFallsBackToGuest()
        {
            using var servers = AppSession.StartServers();
            try
            {
                Device.MessagingAccount = "u9";
                var app = AppSession.Start();
                Runtime.RunUntil(() => false, 200);
                Device.Tap("UI/menuWindow/ConnectButton");
                var popup = Device.Find("UI/lanmezaConnectPopup");
                Assert.True(Runtime.RunUntil(() => popup.activeInHierarchy, 300));
                Assert.Equal(LanmezaConnectPopupType.LanmezaConnectionFailed, popup.GetComponent<LanmezaConnectPopup>().LanmezaConnectPopupType);
                Assert.Equal(string.Empty, app.Inject.PlayerModel.CurrentPlayer.Token ?? string.Empty);
                Assert.Equal(StateType.Menu, app.State);
            }
            finally
            {
                servers.Kill();
                Device.MessagingAccount = "u1";
            }
        }
    }
}
