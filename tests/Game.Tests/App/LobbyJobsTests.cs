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
using SoundManager = Common.Managers.Audio.SoundManager;

namespace Game.Tests.App
{
    public class LobbyJobsTests
    {
        // A first run's login and level 1 are tracked (DeltaDNA and Adjust) and schedule the retention notifications; on the
        // map the hard tutorial's reward is claimed through the server, and level 2's pre-level popup opens.
        [Fact]
        public void AFirstRunIsTrackedAndItsTutorialRewardIsClaimedOnTheMap()
        {
            using var servers = AppSession.StartServers();
            DeltaDNA.Singleton<DeltaDNA.DDNA>.Instance.Events.Clear();
            com.adjust.sdk.Adjust.Events.Clear();
            AndroidJavaObject.Calls.Clear();
            var app = ToMap();
            var events = DeltaDNA.Singleton<DeltaDNA.DDNA>.Instance.Events.Select(e => e.Key).ToList();
            Assert.All(new[] { "newPlayer", "gameStarted", "loadStarted", "missionStarted", "tutorialStep", "tutorialCompleted", "missionCompleted" },
                name => Assert.Contains(name, events));
            Assert.Equal(new[] { "GuestLogin", "Level1Completed" }, com.adjust.sdk.Adjust.Events.Select(e => e.EventToken));
            var scheduled = AndroidJavaObject.Calls.Where(c => c.Key.EndsWith("UnityNotificationManager.SetNotification")).Select(c => c.Value).ToList();
            Assert.Equal(new object[] { 1, 2 * 86400000L }, scheduled[0].Take(2));
            Assert.Equal(new object[] { 2, 7 * 86400000L }, scheduled[1].Take(2));

            var player = app.Inject.PlayerModel.CurrentPlayer;
            Assert.Equal(20, player.Coins);
            Device.Tap("UI/rewardPopup/ClaimButton");
            Assert.True(Runtime.RunUntil(() => !Device.Find("UI/rewardPopup").activeInHierarchy, 300));
            Assert.True(AppSession.Received("tutorial_reward"));
            Assert.Equal(30, player.Coins);
            Assert.Equal(30, app.Inject.SQLGameService.GetPlayer().coins);
            Assert.True(Runtime.RunUntil(() => app.Inject.UIService.GetCurrentPopup() == app.Inject.UIService.LevelTargetPopup, 300));
            Assert.Equal(2, app.Inject.InGameModel.LevelNumber);
        }

        // A level left after a move costs a life: the map's resources panel shows 4 lives and the time to the next one, and
        // the lives-restored notification is scheduled; once that time has passed, the panel's timer gives the life back.
        [Fact]
        public void ALifeSpentInALevelComesBackOverTime()
        {
            using var servers = AppSession.StartServers();
            var app = ToMap("OkayButton");
            Device.Tap("UI/levelTargetPopup/buttonsPanel/PlayButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
            int turn = 0;
            app.Inject.GameController.GameEventScope.PlayerTurnStartedSignal.AddListener((number, tutorial) => turn = number);
            Assert.True(Runtime.RunUntil(() => turn == 1, 600));
            var hint = Device.Hint().Split(' ');
            Device.Swipe(int.Parse(hint[0]), int.Parse(hint[1]), hint[2]);
            Assert.True(Runtime.RunUntil(() => turn == 2, 900));
            AndroidJavaObject.Calls.Clear();
            var quit = Device.Find("UI/quitLevelPopup");
            Assert.True(Runtime.RunUntil(() => { if (!quit.activeInHierarchy) app.Back(); return quit.activeInHierarchy; }, 300));
            Device.Tap("UI/quitLevelPopup/QuitGameButton");
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 300));
            Device.Tap("UI/levelTargetPopup/CloseButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));

            var player = app.Inject.PlayerModel.CurrentPlayer;
            Assert.Equal(4, player.Lifes);
            Assert.Equal("4", PanelText("_lifesCountText"));
            Assert.StartsWith("29:", PanelText("_nextLifeRestoringTimerText"));
            var notification = Assert.Single(AndroidJavaObject.Calls, c => c.Key.EndsWith("SetNotification")).Value;
            Assert.Equal(4, notification[0]);
            Assert.InRange((long)notification[1], 1790000L, 1800000L);

            // The lives' clock is the device's: the half hour passes as the deadline moved back by it.
            player.TimeToFullLifes -= 1800 * 1000L;
            Assert.True(Runtime.RunUntil(() => PanelText("_lifesCountText") == "5", 90));
            Assert.Equal(5, app.Inject.SQLGameService.GetPlayer().lives);
        }

        // The resources panel shows the player's lives, coins and social points; its coins "+" opens the shop, whose coin pack
        // Google Play billing leaves unpaid: the loading popup closes, nothing is credited, the shop stays open and the back
        // key closes it; its social points "+" asks to connect the messaging account. The lives "+" is off while the player
        // has lives.
        [Fact]
        public void TheResourcesPanelOpensTheShopAndACoinPackStaysUnpaid()
        {
            using var servers = AppSession.StartServers();
            var app = ToMap("OkayButton");
            var ui = app.Inject.UIService;
            Assert.Equal(new[] { "5", "20", "0" }, new[] { "_lifesCountText", "_coinsCountText", "_socialPointsCountText" }.Select(PanelText));

            Device.Tap("UI/resourcesPanel/AddLifesButton");
            Assert.Same(ui.LevelTargetPopup, ui.GetCurrentPopup());
            Device.Tap("UI/resourcesPanel/AddCoinsButton");
            Assert.Same(ui.ShopPopup, ui.GetCurrentPopup());
            Device.Tap("UI/shopPopup/shopItemsPanel/shopItemConteiner/shopItemPrefab(Clone)/BuyItemButton");
            Assert.True(Runtime.RunUntil(() => ui.GetCurrentPopup() == ui.LoadingPopup, 30));
            Assert.Equal("com.cylavik.viberheroes.product.1", app.Inject.StoreModel.CurrentPurchase.Product.Id);
            Assert.True(Runtime.RunUntil(() => ui.GetCurrentPopup() == ui.ShopPopup, 150));
            Assert.False(ui.PurchaseFailedPopup.IsVisible());
            Assert.Equal(20, app.Inject.PlayerModel.CurrentPlayer.Coins);
            Assert.Equal(0, Answered("inapp_android"));

            app.Back();
            Assert.False(ui.ShopPopup.IsVisible());
            Device.Tap("UI/resourcesPanel/AddSocialPointsButton");
            Assert.Same(ui.LanmezaConnectPopup, ui.GetCurrentPopup());
            Assert.Equal(LanmezaConnectPopupType.NoLanmezaConnection, ui.LanmezaConnectPopup.LanmezaConnectPopupType);
        }

        // Music and sound switched off in the map's settings are saved (data.sqlite's settings row) and muted; the back key
        // closes the top popup, then the settings panel, then asks to quit, and Quit ends the game. The next start mutes them
        // again.
        [Fact]
        public void SoundSettingsAreKeptAndTheBackKeyLeadsToQuitting()
        {
            using var servers = AppSession.StartServers();
            var app = ToMap("OkayButton");
            var ui = app.Inject.UIService;
            for (int i = 0; i < 3 && ui.HasOpenedPopups(); i++) app.Back();
            Assert.False(ui.HasOpenedPopups());

            Device.Tap("UI/lobbyWindow/settingsPanel/SettingsButton");
            Assert.True(ui.LobbyWindow.SettingsPanel.IsSettingsPanelVisible);
            Device.Tap("UI/lobbyWindow/settingsPanel/MusicButton");
            Device.Tap("UI/lobbyWindow/settingsPanel/SoundButton");
            var settings = app.Inject.SQLGameService.GetSetting();
            Assert.True(settings.musicSettings && settings.sfxSettings);
            Assert.True(Muted("musicPlayer") && Muted("sfxPlayer"));

            app.Back();
            Assert.False(ui.LobbyWindow.SettingsPanel.IsSettingsPanelVisible);
            app.Back();
            Assert.Same(ui.QuitGamePopup, ui.GetCurrentPopup());
            Device.Tap("UI/quitGamePopup/QuitGameButton");
            Assert.True(Application.Quitting);

            AppSession.Start(keepData: true);
            Assert.True(Muted("musicPlayer") && Muted("sfxPlayer"));
        }

        // A tester's device (static data's admin_devices) gets the cheats panel at login; the coins icon toggles it. With the
        // lives cheated to none, the lives "+" opens the Get Lives popup, whose refill is paid in coins on the server. Each
        // cheat goes through the server: coins, social points, power-ups, the next level unlocked, the progress reset.
        [Fact]
        public void ATestersCheatsGoThroughTheServerAndLivesAreRefilledWithCoins()
        {
            using var servers = AppSession.StartServers();
            SystemInfo.deviceUniqueIdentifier = "local-test-device-0001";
            try
            {
                var app = ToMap("ClaimButton");
                var ui = app.Inject.UIService;
                var player = app.Inject.PlayerModel.CurrentPlayer;
                Assert.True(ui.CheatsPanel.IsVisible());
                Assert.Equal(30, player.Coins);
                app.Back();
                Device.Tap("UI/resourcesPanel/CoinsIcon");
                Assert.False(ui.CheatsPanel.IsVisible());
                Device.Tap("UI/resourcesPanel/CoinsIcon");
                Device.Tap("UI/cheatsPanel/OpenCheatPanelButton");

                Cheat("ResetAllLifeButton", "cheat_lives");
                Assert.Equal(0, player.Lifes);
                Device.Tap("UI/resourcesPanel/AddLifesButton");
                Assert.Same(ui.GetLivesPopup, ui.GetCurrentPopup());
                Device.Tap("UI/getLivesPopup/RefillOnButton");
                Assert.True(Runtime.RunUntil(() => AppSession.Received("purchase_live"), 300));
                Runtime.RunUntil(() => false, 30);
                Assert.Equal(5, player.Lifes);
                Assert.Equal(20, player.Coins);
                Assert.Same(ui.PurchaseSuccessPopup, ui.GetCurrentPopup());
                Device.Tap("UI/purchaseSuccessPopup/ContinueButton");

                Cheat("Add100CoinsButton", "cheat_gold");
                Assert.Equal(120, player.Coins);
                Cheat("Add10SPButton", "cheat_social");
                Assert.Equal(10, player.SocialPoints);
                Device.Tap("UI/cheatsPanel/PowerUpRemoveOneButton");
                Cheat("Add3PowerUpsButton", "cheat_powerup");
                Assert.Equal(3, app.Inject.PowerupsCommands.GetAmountPowerUp(PowerUpType.RemoveOne));
                Cheat("UnlockNextLevelButton", "cheat_level");
                Assert.Equal(3, player.LastUnlockedLevel);
                Cheat("ResetProgressButton", "cheat_reset");
                Assert.Equal(1, player.LastUnlockedLevel);
                Assert.Equal(20, player.Coins);

                // The lives cheated to none while the pre-level popup is open: its Play opens the Get Lives popup, and once they
                // are refilled, Play starts the level.
                Runtime.RunUntil(() => false, 150);
                Device.Tap("Lobby/Map/Location0/Level1");
                Assert.True(Runtime.RunUntil(() => ui.GetCurrentPopup() == ui.LevelTargetPopup, 300));
                Cheat("ResetAllLifeButton", "cheat_lives");
                Device.Tap("UI/levelTargetPopup/buttonsPanel/PlayButton");
                Assert.True(Runtime.RunUntil(() => ui.GetCurrentPopup() == ui.GetLivesPopup, 300));
                Device.Tap("UI/getLivesPopup/RefillOnButton");
                Assert.True(Runtime.RunUntil(() => ui.GetCurrentPopup() == ui.PurchaseSuccessPopup, 300));
                Device.Tap("UI/purchaseSuccessPopup/ContinueButton");
                Assert.True(Runtime.RunUntil(() => ui.GetCurrentPopup() == ui.LevelTargetPopup, 300));
                Device.Tap("UI/levelTargetPopup/buttonsPanel/PlayButton");
                Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
            }
            finally { SystemInfo.deviceUniqueIdentifier = System.Environment.MachineName + "-device"; }
        }

        /// <summary>A first run from the start to the map: level 1 won, its result popup's Next, the map with the reward popup;
        /// with a button of the reward popup tapped, on to level 2's pre-level popup.</summary>
        internal static AppSession ToMap(string rewardButton = null)
        {
            var app = AppSession.StartAsGuest();
            app.PlayToEnd();
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 900));
            Runtime.RunUntil(() => false, 90);
            Device.Tap("UI/levelTargetPopup/buttonsPanel/NextButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/rewardPopup").activeInHierarchy, 300));
            if (rewardButton == null) return app;
            Device.Tap("UI/rewardPopup/" + rewardButton);
            Assert.True(Runtime.RunUntil(() => app.Inject.UIService.GetCurrentPopup() == app.Inject.UIService.LevelTargetPopup, 300));
            return app;
        }

        internal static void Cheat(string button, string command)
        {
            int answered = Answered(command);
            Device.Tap("UI/cheatsPanel/" + button);
            Assert.True(Runtime.RunUntil(() => Answered(command) > answered, 300));
            Runtime.RunUntil(() => false, 10);
        }

        /// <summary>How many times the servers' stand-in has answered the command with 200.</summary>
        static int Answered(string command)
        {
            lock (AppSession.Requests) return AppSession.Requests.Count(r => r.StartsWith("POST " + command + " -> 200"));
        }

        static string PanelText(string field)
        {
            var panel = Device.Find("UI/resourcesPanel").GetComponent<ResourcesPanel>();
            return ((Text)typeof(ResourcesPanel).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel)).text;
        }

        static bool Muted(string player)
        {
            return Object.FindObjectOfType<SoundManager>().transform.Find(player).GetComponent<AudioSource>().mute;
        }
    }
}
