/*
 * Holds the state of a touch gesture. It keeps the input manager and camera taken from
 * InputSettings, a raycast result buffer, the position and actor where the gesture started and
 * where it is now, and swipe data. Initialize(InputSettings) first releases any earlier state and
 * then copies the two references. Reset clears only the gesture fields and keeps the manager and
 * camera; Release also drops those references. The gesture fields are plain settable values filled
 * in by other code.
 */
using Common.Managers.Input;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Settings;
using Modules.Game.Core.Model.Base;
using Modules.Game.Core.View.Actor.Base;
using UnityEngine;

namespace Modules.Game.Core.Model.Input
{
    public class InputModel : ModelBase
    {
        private EasyTouchInputManager _inputManager;
        private Camera _inputCamera;
        /// <summary>
        /// Has a setter and is not touched by Initialize, Reset or Release, so an assigned array
        /// stays in place across gestures.
        /// </summary>
        private RaycastHit2D[] _raycastResults;

        private Vector2 _startPosition;
        private GameActor _startActor;

        private Vector2 _currentPosition;
        private GameActor _currentActor;

        private bool _isSwipe;
        private Vector2 _swipeDirection;
        private float _swipeSqrLength;


        public InputModel(GameContext gameContext) : base(gameContext)
        {

        }


        #region Public properties

        public EasyTouchInputManager InputManager
        {
            get { return _inputManager; }
        }


        public Camera InputCamera
        {
            get { return _inputCamera; }
        }


        public RaycastHit2D[] RaycastResults
        {
            get { return _raycastResults; }
            set { _raycastResults = value; }
        }


        public Vector2 StartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value; }
        }


        public GameActor StartActor
        {
            get { return _startActor; }
            set { _startActor = value; }
        }


        public Vector2 CurrentPosition
        {
            get { return _currentPosition; }
            set { _currentPosition = value; }
        }


        public GameActor CurrentActor
        {
            get { return _currentActor; }
            set { _currentActor = value; }
        }


        public bool IsSwipe
        {
            get { return _isSwipe; }
            set { _isSwipe = value; }
        }


        public Vector2 SwipeDirection
        {
            get { return _swipeDirection; }
            set { _swipeDirection = value; }
        }


        public float SwipeSqrLength
        {
            get { return _swipeSqrLength; }
            set { _swipeSqrLength = value; }
        }

        #endregion


        #region Public members

        /// <summary>
        /// An overload that takes settings, not an override of the parameterless Initialize. It
        /// stores the references held by the settings object, so the manager and camera are the
        /// same instances the settings point to.
        /// </summary>
        public void Initialize(InputSettings inputSettings)
        {
            Release();

            _inputManager = inputSettings.InputManager;
            _inputCamera = inputSettings.InputCamera;
        }


        /// <summary>
        /// Returns the start, current and swipe fields to null, zero and false. The manager and
        /// camera are kept, so the model can be reused for the next gesture without calling
        /// Initialize again.
        /// </summary>
        public override void Reset()
        {
            _startPosition = Vector2.zero;
            _startActor = null;

            _currentPosition = Vector2.zero;
            _currentActor = null;

            _isSwipe = false;
            _swipeDirection = Vector2.zero;
            _swipeSqrLength = 0.0f;
        }


        public override void Release()
        {
            Reset();

            _inputManager = null;
            _inputCamera = null;
        }

        #endregion
    }
}
