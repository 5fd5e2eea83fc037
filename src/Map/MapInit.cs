/*
 * Hands the scene's input manager to the map controller in Awake, before any Start runs.
 */
using Common.Managers.Input;
using UnityEngine;

namespace Modules.Map
{
	public class MapInit : MonoBehaviour
	{
		[SerializeField] private MapController _mapController;
		[SerializeField] private EasyTouchInputManager _inputManager;

		private void Awake()
		{
			_mapController.Initialize(_inputManager);
		}
	}
}
