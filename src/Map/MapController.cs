/*
 * Handles pan and zoom for a map made of locations stacked vertically, one background sprite each.
 * Panning moves the map canvas, and zooming changes the camera's orthographic size. Input handlers
 * only set targets: _virtualPos for position and _cameraSize for zoom. LateUpdate eases _lerpedPos
 * and the camera size toward them, and then ApplyScroll clamps the result to the stopper rects and
 * writes the canvas position. When the view crosses a location boundary, ApplyScroll changes the
 * current location. ChangeLocations then re-slots the panels and raises OnChangeLocation.
 * Initialize must run before any input arrives.
 */
using System;
using Common.Managers.Input;
using HedgehogTeam.EasyTouch;
using Modules.Map.LevelNodes;
using UnityEngine;

namespace Modules.Map
{
    public class MapController : MonoBehaviour
    {
        private const float defaultCameraSize = 9f;

        [SerializeField, Header("Controls config:")] private float _minCameraSize = 6f;
        [SerializeField] private float _maxCameraSize = 10f;
        [SerializeField] private float _sensitivityZoom = 1.5f;
        [SerializeField] private float _sensitivityScroll = 1f;

        /// <summary>
        /// _cameraSize is the zoom target, and _lerpedCameraSize is the eased size actually given
        /// to the camera.
        /// </summary>
        private float _cameraSize = defaultCameraSize;
        /// <summary>
        /// The filters are lerp rates per second: each frame moves rate × deltaTime of the
        /// remaining distance. At 60 fps, 9 closes about 15% of the gap per frame.
        /// </summary>
        [SerializeField] private float _filterScroll = 9f;
        [SerializeField] private float _filterGlide = 2.2f;
        [SerializeField] private float _filterZoom = 7f;

        /// <summary>
        /// The world positions of these rects give the scroll bounds. The left stopper supplies the
        /// left and bottom edges, the right stopper the right and top edges, and the detector only
        /// a y threshold.
        /// </summary>
        [SerializeField, HideInInspector] private RectTransform _leftStopper;
        [SerializeField, HideInInspector] private RectTransform _RightStopper;
        [SerializeField, HideInInspector] private RectTransform _SwitchPropsDetector;

        [SerializeField] private SpriteRenderer _backPlace0;
        [SerializeField] private SpriteRenderer _backPlace1;

        [SerializeField, Header("Content:")] private Sprite[] _backs;
        [SerializeField] private GameObject[] _nodesPanelsGO;
        [SerializeField] private RectTransform[] _nodesPanels;
        [SerializeField] private NodeController[] _levelNodes;

        [SerializeField] private GameObject[] _stuffGO;
        [SerializeField] private RectTransform[] _stuffPanels;

        public event Action<int> OnChangeLocation;

        public NodeController[] Nodes
        {
            get { return _levelNodes; }
        }

        public int CurrentLocation
        {
            get { return _currentLocation; }
        }

        public Camera Camera
        {
            get { return _mapCamera; }
        }

        private float _lerpedCameraSize = defaultCameraSize;

        [SerializeField] private Camera _mapCamera;
        [SerializeField] private Canvas _map;

        private enum ScrollType
        {
            Idle,
            Scroll,
            Glide
        }

        private enum ZoomType
        {
            Idle,
            Zoom
        }

        private float _distanceToCanvas;

        private Vector3 _defaultPos;
        /// <summary>
        /// Both are offsets from _defaultPos. _virtualPos is the target built from input, and
        /// _lerpedPos is the eased offset that is applied.
        /// </summary>
        private Vector2 _virtualPos;
        private Vector2 _lerpedPos;

        private float _visionLeft, _visionRight, _visionTop, _visionBottom;
        private float _canvasStopperLeft, _canvasStopperRight, _canvasStopperBottom, _canvasStopperTop;
        private float _switchPropsDetector;

        private int _currentLocation;
        private int _numLocations;

        /// <summary>
        /// This holds the frame-to-frame motion measured while scrolling, which carries on as
        /// momentum in Glide. It also offsets every stopper test in ApplyScroll.
        /// </summary>
        private Vector2 _deltaPos;

        private ScrollType _scrollType;
        private ZoomType _zoomType;

        private EasyTouchInputManager _inputManager;
        /// <summary>
        /// Glide ends once the momentum per frame falls below this length.
        /// </summary>
        private const float _epcilonGlideStop = 0.004f;

        /// <summary>
        /// MapInit calls this from Awake. Release removes the same seven handlers and clears the
        /// reference.
        /// </summary>
        public void Initialize(EasyTouchInputManager inputManager)
        {
            _inputManager = inputManager;
            _inputManager.OnDoubleTap += InputManager_DoubleTap;
            _inputManager.OnSwipeStart += InputManager_SwipeStart;
            _inputManager.OnSwipe += InputManager_Swipe;
            _inputManager.OnSwipeEnd += InputManager_SwipeEnd;
            _inputManager.OnPinchIn += InputManager_PinchIn;
            _inputManager.OnPinchOut += InputManager_PinchOut;
            _inputManager.OnPinchEnd += InputManager_PinchEnd;
        }

        public void Release()
        {
            _inputManager.OnDoubleTap -= InputManager_DoubleTap;
            _inputManager.OnSwipeStart -= InputManager_SwipeStart;
            _inputManager.OnSwipe -= InputManager_Swipe;
            _inputManager.OnSwipeEnd -= InputManager_SwipeEnd;
            _inputManager.OnPinchIn -= InputManager_PinchIn;
            _inputManager.OnPinchOut -= InputManager_PinchOut;
            _inputManager.OnPinchEnd -= InputManager_PinchEnd;
            _inputManager = null;
        }

        private void Start()
        {
            // If the inspector range excludes 9, the starting size is clamped into it. For
            // example, a minimum of 6 and a maximum of 8 give 8.
            _cameraSize = Mathf.Clamp(defaultCameraSize, _minCameraSize, _maxCameraSize);

            _defaultPos = _map.transform.position;
            _virtualPos = Vector2.zero;

            if (_mapCamera != null)
            {
                _mapCamera.orthographicSize = _cameraSize;
                // This is the canvas depth as seen from the camera. CalculateViewRange uses it as
                // the viewport z so that the corners land on the canvas plane.
                _distanceToCanvas = _map.transform.position.z - _mapCamera.transform.position.z;
            }

            // Everything is hidden first, and ChangeLocations then turns on the panels around
            // location 0. The stuff array is indexed with the panel count, so both arrays need the
            // same length.
            for (int i = 0; i < _nodesPanelsGO.Length; i++)
            {
                _nodesPanelsGO[i].SetActive(false);
                _stuffGO[i].SetActive(false);
            }

            _currentLocation = 0;
            _numLocations = _backs.Length;

            _scrollType = ScrollType.Idle;
            _zoomType = ZoomType.Idle;

            // The order matters here. The location layout comes first, then the view edges, then
            // the stopper positions, and ApplyScroll finally clamps using all of them.
            ChangeLocations();
            CalculateViewRange();
            CalculateStopers();
            ApplyScroll();
        }

        public void SetCameraSize(float size)
        {
            if (_mapCamera == null)
            {
                return;
            }
            float clampSize = size;
            // A zero or negative request means the default of 9, which is then clamped.
            if (size <= Mathf.Epsilon)
            {
                clampSize = defaultCameraSize;
            }
            clampSize = Mathf.Clamp(clampSize, _minCameraSize, _maxCameraSize);
            _cameraSize = clampSize;
            // The target and the eased size are both set, so UpdateZoom has nothing left to
            // animate.
            _lerpedCameraSize = clampSize;
            _mapCamera.orthographicSize = clampSize;
            CalculateViewRange();
            ApplyScroll();
        }

        private void CalculateStopers()
        {
            Vector3 temp = _leftStopper.position;
            _canvasStopperLeft = temp.x;
            _canvasStopperBottom = temp.y;

            temp = _RightStopper.position;
            _canvasStopperRight = temp.x;
            _canvasStopperTop = temp.y;

            _switchPropsDetector = _SwitchPropsDetector.position.y;
        }

        private void CalculateViewRange()
        {
            if (_mapCamera == null)
            {
                return;
            }

            // Viewport corners (0,0) and (1,1) at canvas depth give the world-space bottom-left
            // and top-right of what the camera sees.
            Vector3 temp = new Vector3(0f, 0f, _distanceToCanvas);
            Vector3 pos = _mapCamera.ViewportToWorldPoint(temp);
            _visionLeft = pos.x;
            _visionBottom = pos.y;

            temp = new Vector3(1f, 1f, _distanceToCanvas);
            pos = _mapCamera.ViewportToWorldPoint(temp);
            _visionRight = pos.x;
            _visionTop = pos.y;
        }

        private void InputManager_DoubleTap(Gesture gesture)
        {
            if (_mapCamera == null)
            {
                return;
            }
            // Sets the camera directly and resets the zoom target and eased size with it.
            _cameraSize = defaultCameraSize;
            _lerpedCameraSize = defaultCameraSize;
            _mapCamera.orthographicSize = defaultCameraSize;
            CalculateViewRange();
            ApplyScroll();
        }

        private void InputManager_SwipeStart(Gesture gesture)
        {
        }

        private void InputManager_SwipeEnd(Gesture gesture)
        {
            _scrollType = ScrollType.Glide;
            // The target resets to where the map actually is, so the glide carries on from there
            // with the last measured _deltaPos as momentum.
            _virtualPos = _lerpedPos;
        }

        private void InputManager_Swipe(Gesture gesture)
        {
            // The finger motion becomes a world offset added to the target, and Scroll makes
            // UpdateScroll ease toward it.
            Vector2 delta = ScaleDelta(gesture.deltaPosition);
            _virtualPos.x += delta.x;
            _virtualPos.y += delta.y;
            _scrollType = ScrollType.Scroll;
        }

        private void InputManager_PinchIn(Gesture gesture)
        {
            // PinchIn adds the scaled pinch delta to the target size and PinchOut subtracts it,
            // always clamped to the min–max range. A larger orthographic size shows more of the
            // map.
            float delta = Time.deltaTime * gesture.deltaPinch * _sensitivityZoom;
            _cameraSize += delta;
            _cameraSize = Mathf.Clamp(_cameraSize, _minCameraSize, _maxCameraSize);

            _zoomType = ZoomType.Zoom;
        }

        private void InputManager_PinchOut(Gesture gesture)
        {
            float delta = Time.deltaTime * gesture.deltaPinch * _sensitivityZoom;
            _cameraSize -= delta;
            _cameraSize = Mathf.Clamp(_cameraSize, _minCameraSize, _maxCameraSize);

            _zoomType = ZoomType.Zoom;
        }

        private void InputManager_PinchEnd(Gesture gesture)
        {
        }

        private void ApplyScroll()
        {
            // When a view edge passes a horizontal stopper, the map shifts by the overshoot, and
            // the target is synced so that easing does not push it back. For example, with the
            // stopper at -6 and the view's left edge at -8, the map moves 2 left.
            if (_visionLeft < _canvasStopperLeft + _deltaPos.x)
            {
                _lerpedPos.x -= (_canvasStopperLeft + _deltaPos.x - _visionLeft);
                _virtualPos.x = _lerpedPos.x;
            }
            if (_visionRight > _canvasStopperRight + _deltaPos.x)
            {
                _lerpedPos.x += (_visionRight - _canvasStopperRight - _deltaPos.x);
                _virtualPos.x = _lerpedPos.x;
            }
            // Vertical limits apply only at the bottom of the first location and the top of the
            // last one. Between those, vertical scrolling crosses into other locations instead.
            // Zeroing _deltaPos.y stops any vertical glide.
            if (_currentLocation == 0 && _visionBottom < _canvasStopperBottom + _deltaPos.y)
            {
                _lerpedPos.y -= (_canvasStopperBottom + _deltaPos.y - _visionBottom);
                _virtualPos.y = _lerpedPos.y;
                _deltaPos.y = 0;
            }
            if (_currentLocation == _numLocations - 1 && _visionTop > _canvasStopperTop + _deltaPos.y)
            {
                _lerpedPos.y += (_visionTop - _canvasStopperTop - _deltaPos.y);
                _virtualPos.y = _lerpedPos.y;
                _deltaPos.y = 0;
            }

            if (_currentLocation > 0)
            {
                // The previous location's panels turn on once the view's bottom edge drops below
                // the detector line.
                _nodesPanelsGO[_currentLocation - 1].SetActive(_visionBottom < _switchPropsDetector + _deltaPos.y);
                _stuffGO[_currentLocation - 1].SetActive(_visionBottom < _switchPropsDetector + _deltaPos.y);
                // Once the view passes below the bottom stopper, the location steps down. Moving
                // the map offset by one stopper span (top minus bottom) makes up for the panels
                // being re-slotted, so the content on screen stays in place.
                if (_visionBottom < _canvasStopperBottom + _deltaPos.y)
                {
                    _currentLocation -= 1;
                    ChangeLocations();
                    _lerpedPos.y -= (_canvasStopperTop - _canvasStopperBottom);
                    _virtualPos.y -= (_canvasStopperTop - _canvasStopperBottom);
                }
            }
            if (_currentLocation < _numLocations - 1)
            {
                // This mirrors the step down: it triggers when the view's bottom edge rises above
                // the top stopper.
                if (_visionBottom > _canvasStopperTop + _deltaPos.y)
                {
                    _currentLocation += 1;
                    ChangeLocations();
                    _lerpedPos.y += (_canvasStopperTop - _canvasStopperBottom);
                    _virtualPos.y += (_canvasStopperTop - _canvasStopperBottom);
                }
            }

            // The stoppers move with the canvas, so they are re-read after each move and the next
            // call compares against their new positions.
            _map.transform.position = new Vector3(
                _defaultPos.x + _lerpedPos.x,
                _defaultPos.y + _lerpedPos.y,
                _defaultPos.z);
            CalculateStopers();
        }

        /// <summary>
        /// This focuses the map on a world position. The negated position becomes _deltaPos and is
        /// added to the target, and the eased offset jumps straight to the target, so the map moves
        /// in one step before clamping.
        /// </summary>
        public void SetMapPos(Vector3 pos)
        {
            _scrollType = ScrollType.Scroll;
            _deltaPos.x = -pos.x;
            _deltaPos.y = -pos.y;
            _virtualPos.x += _deltaPos.x;
            _virtualPos.y += _deltaPos.y;
            _lerpedPos = _virtualPos;
            ApplyScroll();
        }

        public void SetLocation(int loc)
        {
            _currentLocation = loc;
            ChangeLocations();
        }

        private void ChangeLocations()
        {
            _backPlace0.sprite = _backs[_currentLocation];
            for (int i = 0; i < _nodesPanelsGO.Length; i++)
            {
                // Only the panels within one location of the current one stay active. For example,
                // current location 2 enables 1, 2 and 3.
                bool active = i >= _currentLocation - 1 && i <= _currentLocation + 1;
                _nodesPanelsGO[i].SetActive(active);
                _stuffGO[i].SetActive(active);
            }

            if (_currentLocation > 0)
            {
                // The previous location sits 2048 below, the current at 0 and the next 2048 above,
                // and the stuff panels match them. The second background changes only when a next
                // location exists.
                _nodesPanels[_currentLocation - 1].anchoredPosition = new Vector2(0, -2048f);
                _stuffPanels[_currentLocation - 1].anchoredPosition = new Vector2(0, -2048f);
            }
            _nodesPanels[_currentLocation].anchoredPosition = Vector2.zero;
            _stuffPanels[_currentLocation].anchoredPosition = Vector2.zero;

            if (_currentLocation < _numLocations - 1)
            {
                _backPlace1.sprite = _backs[_currentLocation + 1];
                _nodesPanels[_currentLocation + 1].anchoredPosition = new Vector2(0, 2048f);
                _stuffPanels[_currentLocation + 1].anchoredPosition = new Vector2(0, 2048f);
            }
            // PlayerController listens to this event to position the player marker.
            if (OnChangeLocation != null) OnChangeLocation(_currentLocation);
        }

        private Vector2 ScaleDelta(Vector2 delta)
        {
            Vector2 result;
            // Both axes are divided by the screen height, so the same finger distance moves the
            // map equally in x and y. For example, 108 px on a 1080 px screen with sensitivity 1
            // gives 0.1 × 10 = 1 world unit.
            result.y = delta.y / Screen.height;
            result.x = delta.x / Screen.height;
            return result * 10f * _sensitivityScroll;
        }

        private void LateUpdate()
        {
            UpdateScroll();
            // Scroll is applied before zoom in every frame.
            UpdateZoom();
        }

        private void UpdateScroll()
        {
            float delta = Time.deltaTime;
            switch (_scrollType)
            {
                case ScrollType.Glide:
                    // Momentum decays exponentially. With 2.2 at 60 fps, about 96% is kept each
                    // frame, and what remains is added to both target and eased position.
                    _deltaPos = Vector2.Lerp(_deltaPos, Vector2.zero, _filterGlide * delta);
                    if (_deltaPos.magnitude < _epcilonGlideStop)
                    {
                        _deltaPos = Vector2.zero;
                        _scrollType = ScrollType.Idle;
                    }
                    _virtualPos.x += _deltaPos.x;
                    _virtualPos.y += _deltaPos.y;
                    _lerpedPos = _virtualPos;
                    ApplyScroll();
                    break;

                case ScrollType.Scroll:
                    Vector2 temp = _lerpedPos;
                    // The eased position closes part of the gap to the target, and the step it
                    // took is stored as momentum for a later glide.
                    _lerpedPos = Vector2.Lerp(_lerpedPos, _virtualPos, _filterScroll * delta);
                    _deltaPos = new Vector2(_lerpedPos.x - temp.x, _lerpedPos.y - temp.y);
                    ApplyScroll();
                    break;
            }
        }

        private void UpdateZoom()
        {
            float delta = Time.deltaTime;
            switch (_zoomType)
            {
                case ZoomType.Zoom:
                    // The eased size approaches the target and snaps to it within 0.01, then zoom
                    // goes idle. The view edges and clamping are redone every frame so that
                    // zooming cannot expose space beyond the stoppers.
                    _lerpedCameraSize = Mathf.Lerp(_lerpedCameraSize, _cameraSize, _filterZoom * delta);
                    _lerpedCameraSize = Mathf.Clamp(_lerpedCameraSize, _minCameraSize, _maxCameraSize);
                    if (Mathf.Abs(_lerpedCameraSize - _cameraSize) < 0.01f)
                    {
                        _lerpedCameraSize = _cameraSize;
                        _zoomType = ZoomType.Idle;
                    }
                    if (_mapCamera != null)
                    {
                        _mapCamera.orthographicSize = _lerpedCameraSize;
                    }
                    CalculateViewRange();
                    ApplyScroll();
                    break;
            }
        }
    }
}
