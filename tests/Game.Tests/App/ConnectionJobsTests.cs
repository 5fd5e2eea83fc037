using System.Reflection;
using Host;
using Modules.App.View.UI.Windows;
using UnityEngine;
using Xunit;

namespace Game.Tests.App
{
    public class ConnectionJobsTests
    {
        // With the network off when the loading ends, the No-Internet popup shows; Try again with the network back on
        // resumes the session check that was stopped: the connection menu's buttons show.
        [Fact]
        public void TryAgainWithTheNetworkBackResumesWhatWasStopped()
        {
            using var servers = AppSession.StartServers();
            var app = AppSession.Start();
            var menu = Device.Find("UI/menuWindow").GetComponent<MenuWindow>();
            var buttons = (RectTransform)typeof(MenuWindow).GetField("_buttonsPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
            Device.Network(false);
            var popup = Device.Find("UI/noInternetConnectionPopup");
            Assert.True(Runtime.RunUntil(() => popup.activeInHierarchy, 200));
            Device.Network(true);
            Assert.False(buttons.gameObject.activeSelf);
            Device.Tap("UI/noInternetConnectionPopup/TryAgainButton");
            Assert.True(Runtime.RunUntil(() => !popup.activeInHierarchy, 100));
            Assert.True(buttons.gameObject.activeSelf);
        }
    }
}
