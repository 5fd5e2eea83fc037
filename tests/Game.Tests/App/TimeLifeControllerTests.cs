/*
 * Checks life regeneration by pulling the player's TimeToFullLifes deadline back instead of
 * waiting, then reading Lifes after a HasLifes call.
 */
using Xunit;

namespace Game.Tests.App
{
    public class TimeLifeControllerTests
    {
        // A spent life comes back after its regeneration time; the player's deadline is moved back as time would pass.
        [Fact]
        public void SpentLivesComeBackOneByOneAsTheirTimersRunOut()
        {
            var app = AppSession.Start();
            var inject = app.Inject;
            var player = inject.PlayerModel.CurrentPlayer;
            long second = 1000;
            long[] lifeTime = new long[5];
            // Each life's regeneration time, turned from seconds into milliseconds by multiplying
            // by 1000.
            for (int i = 0; i < 5; i++) lifeTime[i] = inject.TimeLifeController.SecondsForLifes[i] * second;

            inject.ClientService.RemoveLife();
            inject.ClientService.RemoveLife();
            Assert.Equal(3, player.Lifes);
            Assert.True(inject.ClientService.HasLifes());
            Assert.Equal(3, player.Lifes);

            // Moving the deadline back by lifeTime[3] plus one extra second brings back exactly
            // one life, from 3 to 4.
            player.TimeToFullLifes -= lifeTime[3] + second;
            Assert.True(inject.ClientService.HasLifes());
            Assert.Equal(4, player.Lifes);

            // Moving it back by a further lifeTime[4] brings back the last life, from 4 to 5.
            player.TimeToFullLifes -= lifeTime[4];
            inject.ClientService.HasLifes();
            Assert.Equal(5, player.Lifes);
        }
    }
}
