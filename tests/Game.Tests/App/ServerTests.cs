using Host;
using Modules.App.Data.Levels;
using Modules.App.Data.Powerups;
using Modules.App.Data.Purchases;
using Modules.App.Data.Resources;
using Modules.App.Services.Network.Data;
using Modules.App.Services.State.Types;
using UnityEngine;
using Xunit;

namespace Game.Tests.App
{
    public class ServerTests
    {
        // Online, a power-up bought with coins is paid on the server, which hands back the gold and power-ups left; a won
        // level's record is kept by the server and comes back with the player's levels.
        [Fact]
        public void APowerUpBoughtWithCoinsAndALevelRecordGoThroughTheServer()
        {
            using var servers = AppSession.StartServers();
            var inject = AppSession.StartAsGuest().Inject;
            var player = inject.PlayerModel.CurrentPlayer;
            int coins = player.Coins;
            Purchase removeOne = inject.StoreModel.GetPurchaseByType(VirtualResourceType.PowerupRemoveOne);
            bool bought = false;
            inject.PurchaseSuccessSignal.AddListener(purchase => bought = true);
            inject.StoreService.PurchaseItem(removeOne);
            Assert.True(Runtime.RunUntil(() => bought, 300));
            Assert.Equal(coins - (int)removeOne.Price.Price, player.Coins);
            Assert.Equal(3, inject.PowerupsCommands.GetAmountPowerUp(PowerUpType.RemoveOne));

            Level level = inject.LevelsCommands.GetLevel(1);
            level.Result = new LevelResult { AmountStars = 2, Scores = 1500 };
            LevelItem[] records = null;
            inject.ServerCommands.LevelWinRecords(level, items => records = items, error => Assert.Fail("refused " + error));
            Assert.True(Runtime.RunUntil(() => records != null, 300));
            var record = Assert.Single(records);
            Assert.Equal(1500, record.score);
            Assert.Equal(2, record.stars);
        }

        // Google Play billing answers unpaid: the coin pack bought fails and nothing is credited. When the billing pays
        // it (the test's own call), the server verifies the purchase and credits the pack's coins.
        [Fact]
        public void ACoinPackIsCreditedOnlyOnceTheStorePaysAndTheServerVerifies()
        {
            using var servers = AppSession.StartServers();
            var inject = AppSession.StartAsGuest().Inject;
            var player = inject.PlayerModel.CurrentPlayer;
            int coins = player.Coins;
            Purchase pack = inject.StoreModel.GetPurchaseByID("com.cylavik.viberheroes.product.1");
            bool bought = false, failed = false;
            inject.PurchaseSuccessSignal.AddListener(purchase => bought = purchase == pack);
            inject.PurchaseFailedSignal.AddListener((purchase, failType) => failed = true);
            inject.StoreService.PurchaseItem(pack);
            Assert.True(Runtime.RunUntil(() => failed, 100));
            Assert.False(bought);
            Assert.Equal(coins, player.Coins);

            string signedData = "{\"productId\":\"com.cylavik.viberheroes.product.1\"}";
            GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = pack.Product.Id, originalJson = signedData, signature = "signature-1" });
            Assert.True(Runtime.RunUntil(() => bought, 300));
            Assert.Equal(coins + 10, player.Coins);
        }

        // Connecting the messaging account from the menu: the messaging app hands back its deep link, the player's profile
        // and contacts are read, and the player logs in under the account.
        [Fact]
        public void ConnectingTheMessagingAccountReadsTheProfileAndContacts()
        {
            using var servers = AppSession.StartServers();
            var app = AppSession.Start();
            Runtime.RunUntil(() => false, 200);
            Device.Tap("UI/menuWindow/ConnectButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
            var player = app.Inject.PlayerModel.CurrentPlayer;
            Assert.Equal("u1", player.UserId);
            Assert.Equal("Ada", player.Name);
            Assert.Equal(new[] { "u2", "u3", "u4" }, app.Inject.FriendModel.Friends.Keys);
        }
    }
}
