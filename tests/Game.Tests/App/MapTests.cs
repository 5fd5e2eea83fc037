using Host;
using Modules.Map;
using Modules.Map.LevelNodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.App
{
    public class MapTests
    {
        // On the map alone: a pan moves the map until the first location's bottom stopper holds it, or on to the next location; a pinch zooms within the camera's range, a double
        // tap resets the zoom, and a tap on a node tells which node it was.
        [Fact]
        public void TheMapPansZoomsAndTellsTheTappedNode()
        {
            Runtime.Reset();
            Host.Scenes.Scenes.Register();
            SceneManager.LoadSceneAsync("Map", LoadSceneMode.Single);
            Runtime.RunUntil(() => false, 10);
            var map = Object.FindObjectOfType<MapController>();

            Device.Pan(0, 5000);
            Runtime.RunUntil(() => false, 120);
            Assert.Equal(1.24f, map.transform.position.y, 2);
            Device.Pan(0, -3000);
            Runtime.RunUntil(() => false, 120);
            Assert.True(map.CurrentLocation > 0);

            Device.Pinch("out", 2000);
            Runtime.RunUntil(() => false, 60);
            Assert.Equal(6f, map.Camera.orthographicSize, 2);
            Device.DoubleTap();
            Assert.Equal(9f, map.Camera.orthographicSize);
            // A pinch after the reset zooms from there, not from the earlier zoom.
            Device.Pinch("out", 40);
            Runtime.RunUntil(() => false, 60);
            Assert.InRange(map.Camera.orthographicSize, 7f, 8.5f);

            NodeController tapped = null;
            foreach (var node in map.Nodes) node.NodeClicked += n => tapped = n;
            Device.Tap("MapScene/Map/Location1/Level13");
            Assert.Same(map.Nodes[12], tapped);
        }
    }
}
