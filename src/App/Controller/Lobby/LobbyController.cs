/*
 * Wraps the map controller for the lobby, numbering its nodes and exposing the map camera's
 * orthographic size.
 */
using Modules.Map;
using Modules.Map.LevelNodes;
using UnityEngine;
using Common.Managers.Input;

namespace Modules.App.Controller.Lobby
{
    public class LobbyController : MonoBehaviour
    {
        [SerializeField] private MapController _mapController;

        public NodeController[] MapNodes
        {
            get { return _mapController.Nodes; }
        }

        /// <summary>
        /// The map is initialized before the nodes are numbered, and each node's Idx becomes its
        /// position in the Nodes array.
        /// </summary>
        public void Initialize(EasyTouchInputManager inputManager)
        {
            _mapController.Initialize(inputManager);

            var nodes = _mapController.Nodes;
            for (int i = 0, l = nodes.Length; i < l; i++)
            {
                var node = nodes[i];
                node.Idx = i;
            }
        }

        /// <summary>
        /// Node indexes are reset to 0 before the map itself is released.
        /// </summary>
        public void Release()
        {
            var nodes = _mapController.Nodes;
            for (int i = 0, l = nodes.Length; i < l; i++)
            {
                var node = nodes[i];
                node.Idx = 0;
            }

            _mapController.Release();
        }

        public float GetMapCameraSize()
        {
            var mapCamera = _mapController.Camera;
            return mapCamera.orthographicSize;
        }

        public void UpdateMapCamera(float size)
        {
            _mapController.SetCameraSize(size);
        }
    }
}
