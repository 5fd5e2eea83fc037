using Host;
using UnityEngine;
using Modules.App.Services.State.Types;
using Xunit;

namespace Game.Tests.App
{
    public class ServerTests
    {
        // A first run registers with the server; the player who chooses to play as guest logs in and goes into level 1.
        [Fact]
        public void AFirstRunRegistersLogsInAsGuestAndStartsLevelOne()
        {
            using var servers = AppSession.StartServers();
            try
            {
                var app = AppSession.Start();
                Runtime.RunUntil(() => false, 200);
                Device.Tap("UI/menuWindow/PlayGuestButton");
                Assert.True(Runtime.RunUntil(() => MNP.OpenDialogs == 1, 100));
                Device.Answer(MNDialogResult.YES);
                Assert.True(Runtime.RunUntil(() => MNP.OpenDialogs == 1, 100));
                Device.Answer(MNDialogResult.YES);
                Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
                Assert.True(app.Inject.ServerCommands.HasUserId());
                Assert.Equal(1, app.Inject.InGameModel.LevelNumber);
            }
            finally { servers.Kill(); }
        }
    }
}
