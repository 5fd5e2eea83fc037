/*
 * Places the player marker's canvas in the same slots MapController uses for location panels. It
 * sits at 0 in its own location, 2048 above while the map shows an earlier location, and 2048
 * below for a later one. It is hidden when the shown location is more than one step away. While
 * enabled, it follows OnChangeLocation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Modules.Map
{
	public class PlayerController : MonoBehaviour
	{
		[SerializeField] private MapController _mapController;
		[SerializeField] private RectTransform _playerCanvas;

		[SerializeField] private GameObject _playerGO;
		[SerializeField] private Image _playerImage;

		[SerializeField] private int _locationBelong;
		private int _currentLocation;

		private void OnEnable()
		{
			_mapController.OnChangeLocation += ChangeLocation;
		}

		private void OnDisable()
		{
			_mapController.OnChangeLocation -= ChangeLocation;
		}

		public void ChangeLocation(int location)
		{
			// A negative value keeps the last known location, so the layout can be rerun without
			// changing it.
			if (location > -1)
			{
				_currentLocation = location;
			}

			if (_currentLocation < _locationBelong)
			{
				_playerCanvas.anchoredPosition = new Vector2(0, 2048f);
			}
			else
			if (_currentLocation == _locationBelong)
			{
				_playerCanvas.anchoredPosition = new Vector2(0, 0);
			}
			else
			{
				_playerCanvas.anchoredPosition = new Vector2(0, -2048f);
			}

			if (_currentLocation > _locationBelong + 1 || _currentLocation < _locationBelong - 1)
			{
				_playerGO.SetActive(false);
			}
			else
			{
				_playerGO.SetActive(true);
			}
		}

		/// <summary>
		/// This reruns the layout with the stored location so the marker moves to its new slot
		/// straight away.
		/// </summary>
		public void SetLocationBelong(int loc)
		{
			_locationBelong = loc;
			ChangeLocation(_currentLocation);
		}

		/// <summary>
		/// This also moves the map to that location, which raises OnChangeLocation and lays the
		/// marker out again.
		/// </summary>
		public void UpdateLocationPos(int loc)
		{
			_locationBelong = loc;
			_mapController.SetLocation(loc);
		}

		public void SetFocus(Vector3 pos)
		{
			_mapController.SetMapPos(pos);
		}

		public void SetPlayerImage(Sprite image)
		{
			_playerImage.sprite = image;
		}
	}
}
