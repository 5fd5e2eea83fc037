// Host: builds the Lobby scene's objects as the scene would hold them: the LobbyController and its map — the map's
// camera over its canvas, a panel of level nodes and a panel of props per location (ten nodes each, one node for each
// level slot of LevelModel), the locations' backgrounds, each node's sprites, stars and path dots, the player's avatar
// that every node moves, the map's stoppers, a button on each node (e.g. Lobby/Map/Location0/Level2), and each
// location's props: a drifting cloud, a free cloud and a shining star. The Map scene is the map alone, as a map-only
// scene holds it: MapInit wires it to an input manager of its own. Art is blank.
using System.Linq;
using Modules.App.Controller.Lobby;
using Modules.App.Models;
using Modules.Map;
using Modules.Map.LevelNodes;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    public static class LobbySceneBuilder
    {
        const int NodesPerLocation = 10;

        public static void Build()
        {
            var lobby = SceneObjects.Add<LobbyController>(null, "Lobby");
            Map(lobby.GetComponentInChildren<MapController>(true));
        }

        public static void BuildMapOnly()
        {
            var scene = new GameObject("MapScene");
            scene.SetActive(false);
            var init = scene.AddComponent<MapInit>();
            SceneObjects.Set(init, "_mapController", Map(SceneObjects.Add<MapController>(scene, "Map")));
            SceneObjects.Set(init, "_inputManager", GameFieldBuilder.Input(scene));
            scene.SetActive(true);
        }

        static MapController Map(MapController map)
        {
            map.name = "Map";
            // The map's canvas is the Map object itself: a pan moves it, with its panels, props and stoppers, under the camera.
            SceneObjects.Set(map, "_map", map.gameObject.AddComponent<Canvas>());
            var blank = SceneObjects.BlankSprite();

            var player = new GameObject("Player").AddComponent<PlayerController>();
            player.transform.SetParent(map.transform, false);
            SceneObjects.Set(player, "_mapController", map);

            int locations = LevelModel.DefaultNumberLevels / NodesPerLocation;
            var panels = new GameObject[locations];
            var props = new GameObject[locations];
            var nodes = new NodeController[LevelModel.DefaultNumberLevels];
            for (int location = 0; location < locations; location++)
            {
                panels[location] = SceneObjects.Child(map.gameObject, "Location" + location);
                props[location] = SceneObjects.Child(map.gameObject, "Props" + location);
                SceneObjects.Child(props[location], "Cloud").AddComponent<CloudsMoving>();
                SceneObjects.Set(SceneObjects.Child(props[location], "FreeCloud").AddComponent<FreeClouds>(), "_clouds", new[] { blank, blank });
                SceneObjects.Child(props[location], "Star").AddComponent<StarShine>();
                for (int i = 0; i < NodesPerLocation; i++)
                {
                    int number = location * NodesPerLocation + i + 1;
                    var node = SceneObjects.Child(panels[location], "Level" + number).AddComponent<NodeController>();
                    node.transform.localPosition = new Vector3(i % 2 == 0 ? -2f : 2f, -9f + 2f * i, 0f);
                    SceneObjects.Set(node, "_location", location);
                    SceneObjects.Set(node, "_nodesTextures", new[] { blank, blank, blank });
                    SceneObjects.Set(node, "_pathTextures", new[] { blank, blank });
                    SceneObjects.Set(node, "_starsActive", Enumerable.Range(1, 3).Select(s => SceneObjects.Child(node.gameObject, "Star" + s)).ToArray());
                    SceneObjects.Set(node, "_starsDisabled", Enumerable.Range(1, 3).Select(s => SceneObjects.Child(node.gameObject, "NoStar" + s)).ToArray());
                    SceneObjects.Set(node, "_playerComtroller", player);
                    SceneObjects.Set(node, "_playerTransform", player.transform);
                    node.gameObject.AddComponent<Button>().onClick.AddListener(node.OnClick);
                    nodes[number - 1] = node;
                }
            }

            SceneObjects.Set(map, "_backs", Enumerable.Repeat(blank, locations).ToArray());
            SceneObjects.Set(map, "_nodesPanelsGO", panels);
            SceneObjects.Set(map, "_nodesPanels", panels.Select(RectOf).ToArray());
            SceneObjects.Set(map, "_stuffGO", props);
            SceneObjects.Set(map, "_stuffPanels", props.Select(RectOf).ToArray());
            SceneObjects.Set(map, "_levelNodes", nodes);
            // The edges of a location's panel (a screen of 12 by 20.48 units) that its editor script set, and the line
            // past which the next location's props show.
            SceneObjects.Set(map, "_leftStopper", Marker(map, "LeftStopper", new Vector3(-6f, -10.24f, 0f)));
            SceneObjects.Set(map, "_RightStopper", Marker(map, "RightStopper", new Vector3(6f, 10.24f, 0f)));
            SceneObjects.Set(map, "_SwitchPropsDetector", Marker(map, "SwitchPropsDetector", Vector3.zero));
            return map;
        }


        static RectTransform Marker(MapController map, string name, Vector3 position)
        {
            var marker = SceneObjects.Child(map.gameObject, name).AddComponent<RectTransform>();
            marker.position = position;
            return marker;
        }

        static RectTransform RectOf(GameObject panel)
        {
            return panel.GetComponent<RectTransform>() ?? panel.AddComponent<RectTransform>();
        }
    }
}
