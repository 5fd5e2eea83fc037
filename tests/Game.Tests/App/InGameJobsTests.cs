using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using Modules.App.Data.Powerups;
using Modules.App.Services.State.Types;
using Modules.App.View.UI.Panels;
using Modules.App.View.UI.Popups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.App
{
    public class InGameJobsTests
    {
        // Long matches make boosters and the boosters fire; two bombs swapped side by side (level 2 starts with them)
        // play their combo, which scores and costs the move.
        [Fact]
        public void MatchesMakeBoostersThatFireAndTwoSwappedBombsPlayTheirCombo()
        {
            using var servers = AppSession.StartServers();
            var app = AppSession.StartAsGuest();
            var tasks = new List<string>();
            app.Inject.GameController.GameEventScope.TaskRunningSignal.AddListener(task => tasks.Add(task.GetType().Name));
            app.PlayToEnd();
            Assert.Contains("Match4Task", tasks);
            Assert.Contains("HVBoosterTask", tasks);

            ToLevel(app, 2);
            FirstTurn(app);
            var target = app.Inject.GameController.CoreConfigurator.core.target;
            Assert.Equal("0 0 down", Device.Hint());
            Device.Swipe(0, 0, "down");
            Assert.True(Runtime.RunUntil(() => tasks.Contains("BBComboTask"), 300));
            Assert.True(Runtime.RunUntil(() => target.limitation.currentValue == 14 && target.userScore.collected > 0, 900));
        }

        // Each of the five power-ups (a tester's cheats give three of each) is consumed on the server as it is used on
        // the board, and the game goes on to the next turn.
        [Fact]
        public void EachOfTheFivePowerUpsIsConsumedOnTheServerAndPlayed()
        {
            using var servers = AppSession.StartServers();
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

        // In a level, an empty power-up is bought with coins: the server takes the gold and hands the power-ups; one that
        // costs more than the coins left opens the shop instead.
        [Fact]
        public void APowerUpIsBoughtWithCoinsInALevelAndWithTooFewCoinsTheShopOpens()
        {
            using var servers = AppSession.StartServers();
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

        // Out of moves, the popup closed: the level is lost, stored and sent, and the life the start took stays spent.
        // Retry on the result popup plays the level again from its start, taking a life again. On the way, the elements
        // collected flew to the level's two goals on the in-game window, whose counts went down from twenty (or were met).
        [Fact]
        public void OutOfMovesClosedLosesTheLevelWithItsLifeAndRetryPlaysItAgain()
        {
            using var servers = AppSession.StartServers();
            var app = OutOfMovesInLevelTwo();
            var countText = typeof(GoalElement).GetField("_goalCountText", BindingFlags.Instance | BindingFlags.NonPublic);
            var goals = Device.Find("UI/inGameWindow").GetComponentsInChildren<GoalElement>();
            Assert.Equal(2, goals.Length);
            Assert.All(goals, goal => Assert.NotEqual("20", ((Text)countText.GetValue(goal)).text));
            var player = app.Inject.PlayerModel.CurrentPlayer;
            Assert.True(player.HasHookLife);

            Device.Tap("UI/outOfMovesPopup/CloseButton");
            Lost(app, 2);
            Assert.False(player.HasHookLife);

            Device.Tap("UI/levelTargetPopup/buttonsPanel/RetryButton");
            Assert.False(Device.Find("UI/levelTargetPopup").activeInHierarchy);
            Assert.True(Runtime.RunUntil(() => player.HasHookLife, 300));
            Assert.Equal(15, app.Inject.GameController.CoreConfigurator.core.target.limitation.currentValue);
            Assert.Equal(StateType.InGame, app.State);
        }

        // Out of moves, extra moves are bought with coins on the server and play goes on to a win: the new record is
        // stored and sent, the next level opens, and Next on the result popup goes to the map.
        [Fact]
        public void ExtraMovesBoughtWithCoinsPlayOnToARecordedWinAndNextGoesToTheMap()
        {
            using var servers = AppSession.StartServers();
            var app = OutOfMovesInLevelTwo();
            var player = app.Inject.PlayerModel.CurrentPlayer;
            Device.Tap("UI/outOfMovesPopup/PlayOnButton");
            Assert.True(Runtime.RunUntil(() => app.Inject.GameController.CoreConfigurator.core.target.limitation.currentValue == 5, 300));
            Assert.True(AppSession.Received("purchase_moves"));
            Assert.Equal(11, player.Coins);
            Assert.False(Device.Find("UI/outOfMovesPopup").activeInHierarchy);

            app.PlayToEnd();
            var popup = Device.Find("UI/levelTargetPopup");
            Assert.True(Runtime.RunUntil(() => popup.activeInHierarchy, 900));
            Assert.Equal(LevelTargetPopupType.AfterLevelWin, popup.GetComponent<LevelTargetPopup>().LevelTargetPopupType);
            var result = app.Inject.SQLGameService.GetLevelResult(2);
            Assert.Equal(1, result.numberOfWins);
            Assert.Equal(app.Inject.GameController.CoreConfigurator.core.target.userScore.collected, result.hightScore);
            Assert.Equal(3, player.LastUnlockedLevel);
            Assert.True(Runtime.RunUntil(() => LevelRecords() == 2, 300));

            Device.Tap("UI/levelTargetPopup/buttonsPanel/NextButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
        }

        // A board with no possible move that no shuffle can mend (level 6, which a tester's cheats unlock): the level is
        // lost, stored and sent, the strip says so, the life is spent and the result popup follows.
        [Fact]
        public void ABoardWithNoPossibleMovesLosesTheLevel()
        {
            using var servers = AppSession.StartServers();
            var app = StartAsTester("UnlockNextLevelButton", "UnlockNextLevelButton", "UnlockNextLevelButton", "UnlockNextLevelButton", "UnlockNextLevelButton");
            app.PlayToEnd();
            ToLevel(app, 6);
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/inGameMessageStrip").activeInHierarchy, 300));
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 300));
            Lost(app, 6);
        }

        // Quitting a level before a move goes back to the map with the life kept; after a move (quit through the back key)
        // the life is lost and the level with it, and Close on the result popup goes to the map.
        [Fact]
        public void QuittingBeforeAMoveKeepsTheLifeAfterAMoveLosesItAndCloseGoesToTheMap()
        {
            using var servers = AppSession.StartServers();
            var app = AppSession.StartAsGuest();
            app.PlayToEnd();
            ToLevel(app, 2);
            FirstTurn(app);
            var player = app.Inject.PlayerModel.CurrentPlayer;
            Device.Tap("UI/inGameWindow/settingsPanel/SettingsButton");
            Device.Tap("UI/inGameWindow/settingsPanel/CloseButton");
            Assert.True(Device.Find("UI/quitLevelPopup").activeInHierarchy);
            Device.Tap("UI/quitLevelPopup/QuitGameButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
            Assert.Equal(5, player.Lifes);

            Play(app, 2);
            FirstTurn(app);
            var hint = Device.Hint().Split(' ');
            Device.Swipe(int.Parse(hint[0]), int.Parse(hint[1]), hint[2]);
            Assert.True(Runtime.RunUntil(() => !Device.Find("UI/goalReinforcementStrip").activeInHierarchy, 300));
            Assert.True(app.Inject.GameController.CoreConfigurator.core.target.limitation.isTakeStep());
            app.Back();
            Device.Tap("UI/quitLevelPopup/QuitGameButton");
            Lost(app, 2);

            Device.Tap("UI/levelTargetPopup/CloseButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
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
            // Level 1's first win brings its tutorial's reward to the map first.
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/rewardPopup").activeInHierarchy, 300));
            Device.Tap("UI/rewardPopup/OkayButton");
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

        // Level 1 won, level 2 played with the board's hints to its last move: the out-of-moves popup.
        static AppSession OutOfMovesInLevelTwo()
        {
            var app = AppSession.StartAsGuest();
            app.PlayToEnd();
            ToLevel(app, 2);
            app.PlayToEnd();
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/outOfMovesPopup").activeInHierarchy, 300));
            return app;
        }

        // The level is lost: the result popup says so, the life is spent, the loss is stored and sent with level_record
        // (after level 1's win).
        static void Lost(AppSession app, int level)
        {
            var popup = Device.Find("UI/levelTargetPopup");
            Assert.True(popup.activeInHierarchy);
            Assert.Equal(LevelTargetPopupType.AfterLevelLose, popup.GetComponent<LevelTargetPopup>().LevelTargetPopupType);
            Assert.Equal(4, app.Inject.PlayerModel.CurrentPlayer.Lifes);
            Assert.Equal(1, app.Inject.SQLGameService.GetLevelResult(level).numberOfLose);
            Assert.True(Runtime.RunUntil(() => LevelRecords() == 2, 300));
        }

        static int LevelRecords()
        {
            lock (AppSession.Requests) return AppSession.Requests.Count(line => line.StartsWith("POST level_record -> 200"));
        }
    }
}
