using System.Reflection;
using Host;
using Modules.App.Services.State.Types;
using Modules.App.View.UI.Popups;
using Modules.App.View.UI.Windows;
using Modules.Map;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.App
{
    public class StartTests
    {
        // The loading bar fills; a new player registers with the server, whose static data is downloaded and applied, plays
        // as guest and goes into level 1, plays its tutorial (recorded) and the level to a win through
        // swipes; the result is stored and sent, Next goes to the map with level 2 open and the avatar on it, whose pre-level
        // popup's Play loads it; the map's zoom is kept. A second start finds the player: the map, at that zoom.
        [Fact]
        public void ANewPlayerWinsLevelOneGoesToTheMapAndPlaysLevelTwo()
        {
            using var servers = AppSession.StartServers();
            var app = AppSession.StartAsGuest();
            Assert.True(app.Inject.ServerCommands.HasUserId());
            Assert.Equal(1, app.Inject.SQLGameService.GetDescription().StaticVersion);
            Assert.Equal(1, app.Inject.InGameModel.LevelNumber);
            var loadingBar = typeof(MenuWindow).GetField("_progressBarSlider", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(1f, ((Slider)loadingBar.GetValue(Device.Find("UI/menuWindow").GetComponent<MenuWindow>())).value);
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/tutorialPopup").activeInHierarchy, 300));
            app.PlayToEnd();
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/levelTargetPopup").activeInHierarchy, 900));
            Assert.Equal(1, app.Inject.SQLGameService.GetLevelResult(1).numberOfWins);
            Assert.True(AppSession.Received("level_record"));
            Assert.True(AppSession.Received("tutorial_record"));
            Assert.True(app.Inject.SQLGameService.HasTutorialLevel(1));

            Device.Tap("UI/levelTargetPopup/buttonsPanel/NextButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
            Assert.Equal(2, app.Inject.PlayerModel.CurrentPlayer.LastUnlockedLevel);
            Assert.True(Runtime.RunUntil(() => Device.Find("UI/rewardPopup").activeInHierarchy, 300));
            Device.Tap("UI/rewardPopup/ClaimButton");
            Runtime.RunUntil(() => false, 150);
            var map = Object.FindObjectOfType<MapController>();
            Assert.Equal(map.Nodes[1].transform.position, Object.FindObjectOfType<PlayerController>().transform.position);
            Device.Pinch("out", 2000);
            Device.Tap("Lobby/Map/Location0/Level2");
            var popup = Device.Find("UI/levelTargetPopup");
            Assert.True(Runtime.RunUntil(() => popup.activeInHierarchy, 300));
            Assert.Equal(LevelTargetPopupType.PreLevel, popup.GetComponent<LevelTargetPopup>().LevelTargetPopupType);
            Device.Tap("UI/levelTargetPopup/buttonsPanel/PlayButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.InGame, 900));
            Assert.Equal(2, app.Inject.InGameModel.LevelNumber);
            float zoom = app.Inject.SQLGameService.GetSetting().cameraSettings;
            Assert.True(zoom < 9f);

            app = AppSession.Start(keepData: true);
            Runtime.RunUntil(() => Device.Find("UI/lanmezaConnectPopup").activeInHierarchy, 300);
            Device.Tap("UI/lanmezaConnectPopup/CloseButton");
            Assert.True(Runtime.RunUntil(() => app.State == StateType.Lobby, 900));
            Assert.Equal(zoom, Object.FindObjectOfType<MapController>().Camera.orthographicSize);
        }
    }
}
