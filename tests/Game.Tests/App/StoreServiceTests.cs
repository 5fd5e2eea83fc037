/*
 * Checks coin purchases made with the network off. Each purchase is counted through the success
 * signal, and the player's coins, lives and powerup amounts are read back after each attempt. The
 * steps depend on their order: the refill is refused at full lives and accepted after a life is
 * spent. The balance left after one RemoveOne is what makes the shuffle unaffordable.
 */
using Host;
using Modules.App.Data.Powerups;
using Modules.App.Data.Purchases;
using Modules.App.Data.Resources;
using Xunit;

namespace Game.Tests.App
{
    public class StoreServiceTests
    {
        // Coin purchases on the device's own (offline) path: each is refused unless the player can pay and has a use for it.
        [Fact]
        public void ACoinPurchaseNeedsTheCoinsAndAUseForWhatItBuys()
        {
            var app = AppSession.Start();
            var inject = app.Inject;
            // The assertions read every result right after each PurchaseItem call, without running
            // the runtime in between.
            Device.Network(false);
            var player = inject.PlayerModel.CurrentPlayer;
            var succeeded = 0;
            inject.PurchaseSuccessSignal.AddListener(purchase => succeeded++);
            // The later arithmetic uses these 20 coins: the refill's price comes off first, then a
            // RemoveOne's.
            inject.CoinsCommands.AddCoins(20);
            Purchase refill = inject.StoreModel.GetPurchaseByType(VirtualResourceType.LifesRefill);
            Purchase removeOne = inject.StoreModel.GetPurchaseByType(VirtualResourceType.PowerupRemoveOne);
            Purchase shuffle = inject.StoreModel.GetPurchaseByType(VirtualResourceType.PowerupShuffle);

            // Lives start full, so the refill has no use here: nothing is counted and the 20 coins
            // stay.
            inject.StoreService.PurchaseItem(refill);
            Assert.Equal(0, succeeded);
            Assert.Equal(20, player.Coins);

            // With one life spent, the same refill goes through, takes its price and brings lives
            // back to 5.
            inject.ClientService.RemoveLife();
            inject.StoreService.PurchaseItem(refill);
            Assert.Equal(1, succeeded);
            Assert.Equal(20 - (int)refill.Price.Price, player.Coins);
            Assert.Equal(5, player.Lifes);

            inject.StoreService.PurchaseItem(removeOne);
            Assert.Equal(2, succeeded);
            Assert.True(inject.PowerupsCommands.GetAmountPowerUp(PowerUpType.RemoveOne) > 0);
            // This is the balance after one RemoveOne; the second RemoveOne is refused, and the
            // shuffle check compares against this value.
            int coins = player.Coins;
            inject.StoreService.PurchaseItem(removeOne);
            Assert.Equal(2, succeeded);

            // The shuffle costs more than what is left, so it is refused and the balance is
            // unchanged.
            Assert.True(coins < (int)shuffle.Price.Price);
            inject.StoreService.PurchaseItem(shuffle);
            Assert.Equal(2, succeeded);
            Assert.Equal(coins, player.Coins);
        }
    }
}
