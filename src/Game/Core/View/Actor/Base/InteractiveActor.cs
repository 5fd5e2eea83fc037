/*
 * Adds an on/off interaction flag and a hit size, mirrored onto an optional BoxCollider2D. Both
 * values start at false and zero on Initialize and go back there on Release. Without a collider
 * the values are still stored, but nothing in the scene changes.
 */
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Base
{
    public abstract class InteractiveActor : DisplayActor
    {
        #region Fields

        protected bool _isInteractive;
        protected Vector3 _interactiveSize;

        protected BoxCollider2D _boxCollider2D;

        #endregion
        

        #region Properties

        public bool IsInteractive => _isInteractive;
        public Vector3 InteractiveSize => _interactiveSize;

        #endregion
        

        #region Methods

        protected override void Initialize()
        {
            base.Initialize();
            
            _isInteractive = false;
            _interactiveSize = Vector3.zero;

            // Only this GameObject is searched, not its children.
            _boxCollider2D = GetComponent<BoxCollider2D>();
        }

        protected override void Release()
        {
            _isInteractive = false;
            _interactiveSize = Vector3.zero;

            _boxCollider2D = null;
            
            base.Release();
        }

        #region APIs

        public virtual void SetInteractive(bool isInteractive)
        {
            _isInteractive = isInteractive;

            if (_boxCollider2D != null)
            {
                _boxCollider2D.enabled = isInteractive;
            }
        }

        /// <summary>
        /// The Vector3 is converted to the collider's Vector2 size, so z is dropped; (1, 1, 0)
        /// gives a 1 by 1 collider.
        /// </summary>
        public virtual void SetInteractiveSize(Vector3 interactiveSize)
        {
            _interactiveSize = interactiveSize;

            if (_boxCollider2D != null)
            {
                _boxCollider2D.size = interactiveSize;
            }
        }

        #endregion

        #endregion
    }
}
