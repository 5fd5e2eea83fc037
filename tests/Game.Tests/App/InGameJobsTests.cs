using System.Linq;
using Host;
using Modules.App.Data.Powerups;
using Modules.App.Services.State.Types;
using UnityEngine;
using Xunit;

namespace Game.Tests.App
{
    public class InGameJobsTests
    {
        // Each of the five power-ups (a tester's cheats give three of each) is consumed on the server as it is used on
        // the board, and the game goes on to the next turn.
        [Fact]
        public void EachOfTheFivePowerUpsIsConsumedOnTheServerAndPlayed()
        {
            using var servers = AppSession.StartServers();
            try
            {
                var app = StartAsTester("PowerUpRemoveOneButton", "PowerUpRemoveLineButton", "PowerUpSwapButton", "PowerUpRemoveRect3x3Button",
                    "PowerUpShuffleButton", "Add3PowerUpsButton");
                app.PlayToEnd();
                ToLevel(app, 2);
                FirstTurn(app);
                int turns = 0;
                app.Inject.GameController.GameEventScope.PlayerTurnStartedSignal.AddListener((turn, tutorial) => turns = turn);
                int[][][] cells = { new[] { new[] { 3, 3 } }, new[] { new[] { 3, 3 } }, new[] { new[] { 3, 3 }, new[] { 4, 3 } }, new[] { new[] { 3, 3 } }, new int[0][] };
                for (int item = 0; item < 5; item++)
                {
                    int before = turns;
                    Device.Tap("UI/inGameWindow/powerupPanel/powerupItems" + item + "/PowerupButton");
                    foreach (var cell in cells[item]) Device.Tap(cell[0], cell[1]);
                    Assert.True(Runtime.RunUntil(() => turns > before, 3000), "power-up item " + item);
                }
                foreach (var type in new[] { PowerUpType.RemoveOne, PowerUpType.RemoveLine, PowerUpType.SwapTwo, PowerUpType.Remove3Area3x3, PowerUpType.Shuffle })
                    Assert.Equal(2, app.Inject.PowerupsCommands.GetFullAmountPowerUp(type));
                lock (AppSession.Requests) Assert.Equal(5, AppSession.Requests.Count(line => line.StartsWith("POST level_consume_powerup -> 200")));
            }
            finally { servers.Kill(); }
        }

        // In a level, an empty power-up is bought with coins: the server takes the gold and hands the power-ups; one that
        // costs more than the coins left opens the shop instead.
        [Fact]
        public void APowerUpIsBoughtWithCoinsInALevelAndWithTooFewCoinsTheShopOpens()
        {
            using var servers = AppSession.StartServers();
            try
            {
                var app = StartAsTester("PowerUpRemoveLineButton", "PowerUpRemoveRect3x3Button");
                app.PlayToEnd();
                ToLevel(app, 2);
                var player = app.Inject.PlayerModel.CurrentPlayer;
                Device.Tap("UI/inGameWindow/powerupPanel/powerupItems1/PowerupButton");
                Assert.True(Device.Find("UI/powerupPurchasePopup").activeInHierarchy);
                Device.Tap("UI/powerupPurchasePopup/PurchaseButton");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/purchaseSuccessPopup").activeInHierarchy, 300));
                Assert.True(AppSession.Received("purchase_powerup"));
                Assert.Equal(10, player.Coins);
                Assert.Equal(3, app.Inject.PowerupsCommands.GetFullAmountPowerUp(PowerUpType.RemoveLine));

                Device.Tap("UI/purchaseSuccessPopup/ContinueButton");
                Device.Tap("UI/inGameWindow/powerupPanel/powerupItems3/AddPowerupButton");
                Device.Tap("UI/powerupPurchasePopup/PurchaseButton");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/shopPopup").activeInHierarchy, 300));
                Assert.Equal(10, player.Coins);
                Assert.Equal(0, app.Inject.PowerupsCommands.GetFullAmountPowerUp(PowerUpType.Remove3Area3x3));
            }
            finally { servers.Kill(); }
        }

        // A first run on a tester's device (its id is among the static data's admin devices): the cheats panel's buttons
        // are tapped in level 1.
        static AppSession StartAsTester(params string[] cheats)
        {
            string device = SystemInfo.deviceUniqueIdentifier;
            SystemInfo.deviceUniqueIdentifier = "local-test-device-0001";
            try
            {
                var app = AppSession.StartAsGuest();
                foreach (var cheat in cheats)
                {
                    Device.Tap("UI/cheatsPanel/" + cheat);
                    Runtime.RunUntil(() => false, 30);
                }
                return app;
            }
            finally { SystemInfo.deviceUniqueIdentifier = device; }
        }

        // From a won level's result popup (once its arrow to Next is up): Next to the map, then the level.
        static void ToLevel(AppSession app, int level)
        {
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 900));
            Runtime.RunUntil(() => false, 60);
            Device.Tap("UI/levelTargetPopup/buttonsPanel/NextButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
            Play(app, level);
        }

        // The level's node on the map, Play on its pre-level popup once it has opened.
        static void Play(AppSession app, int level)
        {
            Runtime.RunUntil(() => false, 150);
            Device.Tap("Lobby/Map/Location0/Level" + level);
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 300));
            Runtime.RunUntil(() => false, 60);
            Device.Tap("UI/levelTargetPopup/buttonsPanel/PlayButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
        }

        static void FirstTurn(AppSession app)
        {
            bool turn = false;
            app.Inject.GameController.GameEventScope.PlayerTurnStartedSignal.AddListener((number, tutorial) => turn = true);
            Assert.True(Runtime.RunUntil(() => turn, 600));
        }
    }
}
