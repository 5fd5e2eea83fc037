using System.Linq;
using System.Reflection;
using Host;
using Modules.App.Services.State.Types;
using Modules.App.View.UI.Panels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.App
{
    public class GoalTests
    {
        // J12: on a level with element goals (level 2, twenty of each of two colours), the elements collected fly to their
        // goals on the in-game window, whose counts go down.
        [Fact]
        public void CollectedElementsFlyToTheirGoalsWhoseCountsGoDown()
        {
            using var servers = AppSession.StartServers();
            try
            {
                var app = AppSession.StartAsGuest();
                app.PlayToEnd();
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 900));
                Device.Tap("UI/levelTargetPopup/buttonsPanel/NextButton");
                Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
                Runtime.RunUntil(() => false, 150);
                Device.Tap("Lobby/Map/Location0/Level2");
                Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 300));
                Device.Tap("UI/levelTargetPopup/buttonsPanel/PlayButton");
                Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));

                var countText = typeof(GoalElement).GetField("_goalCountText", BindingFlags.Instance | BindingFlags.NonPublic);
                var goals = Device.Find("UI/inGameWindow").GetComponentsInChildren<GoalElement>().Select(goal => (Text)countText.GetValue(goal)).ToArray();
                Assert.Equal(new[] { "20", "20" }, goals.Select(text => text.text));
                app.PlayToEnd();
                Assert.True(Runtime.RunUntil(() => goals.All(text => text.text != "20"), 300));
            }
            finally
            {
                servers.Kill();
            }
        }
    }
}
