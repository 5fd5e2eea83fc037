/*
 * Runs one level node on the map. It shows the node's number, state sprite, stars and friend
 * markers, and it moves the shared player marker to this node along a curved path. SetPath must
 * run before MovePlayerToNode: it stores the previous node and fills waypoints 1 to 3, and
 * MovePlayerToNode fills slot 0 with the player's start point. When the tween finishes, the node
 * snaps the player into place, shows itself as current and raises NodePlayerArrived. Clicks are
 * passed out through NodeClicked.
 */
using System;
using DG.Tweening;
using Modules.App.Data.Users;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.Map.LevelNodes
{
	public class NodeController : MonoBehaviour
	{
		[SerializeField] private int _location;
		[SerializeField] private Image _nodeImage;
		[SerializeField] private Sprite[] _nodesTextures;
		[SerializeField] private Text _levelText;

		[SerializeField] private GameObject[] _starsActive;
		[SerializeField] private GameObject[] _starsDisabled;

		[SerializeField] private GameObject _pathGO1;
		[SerializeField] private GameObject _pathGO2;

		[SerializeField] private SpriteRenderer _pathImage1;
		[SerializeField] private SpriteRenderer _pathImage2;
		[SerializeField] private Sprite[] _pathTextures;
		
		[SerializeField] private Image _friendImage;

		[SerializeField] private GameObject _friendGO;
		[SerializeField] private GameObject _friendBackGO1;
		[SerializeField] private GameObject _friendBackGO2;

		[SerializeField] private PlayerController _playerComtroller;
		[SerializeField] private Transform _playerTransform;

		[SerializeField] private int _idx;

		[SerializeField] private Vector3[] _waiPoints;


		private NodeController _prevNode;

		private const float MoveDuration = 1.6f;


		public event Action<NodeController> NodeClicked;

	    public int Idx
	    {
	        get { return _idx; }
	        set { _idx = value; }
	    }

		public void OnClick()
		{
			NodeClicked?.Invoke(this);
		}

		public void SetPath(NodeController prevNode)
		{
			_prevNode = prevNode;
			Vector3 pos = transform.localPosition;
			// Slot 0 is left empty here and is filled with the player's local position when the
			// move starts. The path markers' local positions are offset by this node's local
			// position so that all points share one space.
			_waiPoints = new Vector3[4];
			_waiPoints[1] = _pathGO1.transform.localPosition + pos;
			_waiPoints[2] = _pathGO2.transform.localPosition + pos;
			_waiPoints[3] = pos;
		}

		public void SetLevel(int level, NodeType type, int starsCount)
		{
			// The path markers are hidden for level 1 and below, because no earlier node leads
			// there.
			_pathGO1.SetActive(level > 1);
			_pathGO2.SetActive(level > 1);

			_levelText.text = level.ToString();
			SetType(type);
			SetStars(starsCount);
		}

		public void SetType(NodeType _type)
		{
			int type = (int) _type;
			// A type outside the sprite array falls back to index 0, the locked sprite.
			if (type >= _nodesTextures.Length || type < 0)
			{
				type = 0;
			}
			_nodeImage.sprite = _nodesTextures[type];
			// Only the locked type gets the first path sprite; every other type gets the second.
			_pathImage1.sprite = type == (int) NodeType.Loked ? _pathTextures[0] : _pathTextures[1];
			_pathImage2.sprite = type == (int) NodeType.Loked ? _pathTextures[0] : _pathTextures[1];
		}

		public void SetStars(int num)
		{
			for (int i = 0; i < 3; i++)
			{
				// Star i is lit when i is less than num. So 2 lights stars 0 and 1, 0 or less
				// lights none, and anything above 3 lights all three. Both star arrays need at
				// least three entries.
				bool active = num - 1 >= i;
				_starsActive[i].SetActive(active);
				_starsDisabled[i].SetActive(!active);
			}
		}

		public void SetPlayerImage(Sprite image)
		{
			_playerComtroller.SetPlayerImage(image);
		}

		public void SetPlayerToNode()
		{
			_playerComtroller.SetLocationBelong(_location);
			_playerTransform.position = transform.position;
		}

		public void SetFocusAtNode()
		{
			_playerComtroller.UpdateLocationPos(_location);
			_playerComtroller.SetFocus(transform.position);
		}

		public void MovePlayerToNode()
		{
			// The previous node is marked completed first, which also gives its own path segments
			// the unlocked sprite.
			_prevNode.SetType(NodeType.Completed);

			_playerComtroller.SetLocationBelong(_location);
			// The player jumps to the previous node's world position, and its local position there
			// becomes path point 0.
			_playerTransform.position = _prevNode.GetNodePosition();
			_waiPoints[0] = _playerTransform.localPosition;
			// The tween runs a Catmull-Rom curve through the four points over 1.6 s.
			// PathMode.Ignore leaves the player's rotation alone, and the path resolution is 10.
			// Red is the path's colour in the editor.
			_playerTransform.DOLocalPath(_waiPoints, MoveDuration, PathType.CatmullRom, PathMode.Ignore, 10, Color.red)
				.OnWaypointChange(OnWaipointChange)
				.OnComplete(OnPathComplited);
			_playerTransform.DOPlay();
		}

		private void OnPathComplited()
		{
			SetPlayerToNode();
			// The current sprite is set directly instead of through SetType, so the path sprites
			// stay as the waypoint callbacks left them.
			_nodeImage.sprite = _nodesTextures[(int) NodeType.Current];
			if (NodePlayerArrived != null) NodePlayerArrived(this);
		}

		/// <summary>
		/// As the tween reaches waypoint 1 and then waypoint 2, the matching path segment switches
		/// to the unlocked sprite, so the path appears to fill in behind the player.
		/// </summary>
		private void OnWaipointChange(int id)
		{
			switch (id)
			{
				case 1:
					_pathImage1.sprite = _pathTextures[1];
					break;
				case 2:
					_pathImage2.sprite = _pathTextures[1];
					break;
			}
		}

		public Vector3 GetNodePosition()
		{
			return transform.position;
		}

		public void ShowFriends(int numFriends)
		{
			// The main friend marker shows for one or more friends, and the two back markers add
			// up for two and for three or more.
			_friendGO.SetActive(numFriends > 0);
			_friendBackGO1.SetActive(numFriends > 1);
			_friendBackGO2.SetActive(numFriends > 2);
		}

		public void SetFriendImage(Sprite image)
		{
			_friendImage.sprite = image;
		}

		public event Action<NodeController> NodePlayerArrived;

		public Friend Friend;

		public void SetFriend(Friend friend)
		{
			Friend = friend;
			SetFriendImage(Friend.Avatar);
		}

		public enum NodeType
		{
			Loked,
			Completed,
			Current,
		}
	}
}
