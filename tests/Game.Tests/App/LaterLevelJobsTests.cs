using Host;
using Modules.App.Services.State.Types;
using UnityEngine;
using Xunit;

namespace Game.Tests.App
{
    public class LaterLevelJobsTests
    {
        /// <summary>A tester's first run to the map, the levels up to the given one unlocked through the cheats.</summary>
        static AppSession TesterWithLevelsUnlocked(int level)
        {
            SystemInfo.deviceUniqueIdentifier = "local-test-device-0001";
            var app = LobbyJobsTests.ToMap("ClaimButton");
            app.Back();
            Device.Tap("UI/cheatsPanel/OpenCheatPanelButton");
            while (app.Inject.PlayerModel.CurrentPlayer.LastUnlockedLevel < level) LobbyJobsTests.Cheat("UnlockNextLevelButton", "cheat_level");
            return app;
        }

        // Level 3's power-up tutorial leads the player by its arrows: to the power-up item, the purchase popup's buy, the item
        // again to switch it on, then a cell to use it on; the tutorial is recorded.
        [Fact]
        public void LevelThreesTutorialLeadsThroughBuyingAndUsingAPowerUp()
        {
            using var servers = AppSession.StartServers();
            try
            {
                var app = TesterWithLevelsUnlocked(3);
                Device.Tap("UI/cheatsPanel/OpenCheatPanelButton");
                Device.Tap("Lobby/Map/Location0/Level3");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 300));
                Device.Tap("UI/levelTargetPopup/buttonsPanel/PlayButton");
                Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
                var arrow = Device.Find("UI/tutorialPopup/arrowControl");
                Assert.True(Runtime.RunUntil(() => arrow.activeInHierarchy, 300));
                Device.Tap("UI/inGameWindow/powerupPanel/powerupItems0/AddPowerupButton");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/powerupPurchasePopup").activeInHierarchy && arrow.activeInHierarchy, 300));
                Device.Tap("UI/powerupPurchasePopup/PurchaseButton");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/purchaseSuccessPopup").activeInHierarchy, 300));
                Device.Tap("UI/purchaseSuccessPopup/ContinueButton");
                Assert.True(Runtime.RunUntil(() => arrow.activeInHierarchy, 300));
                Device.Tap("UI/inGameWindow/powerupPanel/powerupItems0/PowerupButton");
                Runtime.RunUntil(() => false, 30);
                Device.Tap(3, 3);
                Assert.True(Runtime.RunUntil(() => app.Inject.SQLGameService.HasTutorialLevel(3), 600));
                Assert.False(Device.Find("UI/tutorialPopup").activeInHierarchy);
            }
            finally { SystemInfo.deviceUniqueIdentifier = System.Environment.MachineName + "-device"; }
        }

        // A qualifying level (9) won with three stars asks for a rating back on the map: Rate opens the store's page and is
        // kept, so the player is not asked again.
        [Fact]
        public void ALevelNineWinAsksForARatingAndRateIsKept()
        {
            using var servers = AppSession.StartServers();
            try
            {
                var app = TesterWithLevelsUnlocked(9);
                Device.Tap("UI/cheatsPanel/OpenCheatPanelButton");
                Device.Tap("Lobby/Map/Location0/Level9");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 300));
                Device.Tap("UI/levelTargetPopup/buttonsPanel/PlayButton");
                Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
                app.PlayToEnd();
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 1800));
                Device.Tap("UI/levelTargetPopup/buttonsPanel/NextButton");
                var rateUs = Device.Find("UI/rateUsPopup");
                Assert.True(Runtime.RunUntil(() => rateUs.activeInHierarchy, 900));
                string opened = null;
                Application.URLOpened = url => opened = url;
                Device.Tap("UI/rateUsPopup/RateUsButton");
                Assert.NotNull(opened);
                Assert.True(app.Inject.PlayerCommands.GetPlayerFromDB().IsRateUs);
            }
            finally { SystemInfo.deviceUniqueIdentifier = System.Environment.MachineName + "-device"; }
        }
    }
}
