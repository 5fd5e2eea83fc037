/*
 * Loads the GameTest scene and drives it only through its buttons and a hinted swipe. It watches
 * the turn signal of the scene's GameBootstrap proxy and the target progress text.
 */
using Common.Managers.Pool.Impl;
using Host;
using Modules.Game.Core.Setup;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Game
{
    public class GameTestSceneTests
    {
        // The game test scene's Initialize and Start buttons set up and start level 1, and a swipe plays a move that its view shows.
        [Fact]
        public void TheGameTestScenePlaysALevelFromItsButtons()
        {
            Runtime.Reset();
            Host.Scenes.Scenes.Register();
            SceneManager.LoadSceneAsync("GameTest", LoadSceneMode.Single);
            // These 10 runtime steps let the async load finish, so the scene's objects exist for
            // FindObjectOfType.
            Runtime.RunUntil(() => false, 10);

            int turn = 0;
            // The listener is hooked before Initialize so the first turn signal is caught.
            Object.FindObjectOfType<GameBootstrap>().GameProxy.EventSignalScope.PlayerTurnStartedSignal.AddListener((number, tutorial) => turn = number);
            Device.Tap("GameTest/View/InitializeGame");
            // StartGame is tapped only after the pool manager reports it has preloaded.
            Assert.True(Runtime.RunUntil(() => Object.FindObjectOfType<PoolManager>().IsPreloaded, 300));
            Device.Tap("GameTest/View/StartGame");
            var progress = Device.Find("GameTest/View/TargetProgressText").GetComponent<Text>();
            Assert.True(Runtime.RunUntil(() => turn == 1, 300));
            // The progress text shows a count of 20 before any move and 19 after the single swipe.
            Assert.Contains("Количество ходов: 20", progress.text);

            // Device.Hint returns space-separated parts: two integers and a third part, all passed
            // on to Device.Swipe.
            var swipe = Device.Hint().Split(' ');
            Device.Swipe(int.Parse(swipe[0]), int.Parse(swipe[1]), swipe[2]);
            Assert.True(Runtime.RunUntil(() => turn == 2, 300));
            Assert.Contains("Количество ходов: 19", progress.text);
        }
    }
}
