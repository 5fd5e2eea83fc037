/*
 * Base for the actors in this module. It relies on CachedBehaviour for the cached Transform and
 * GameObject, and adds an identity (id, label, marker, timestamp) and a logical parent container.
 * The setters wrap the transform so callers never touch it directly. Initialize and Release both
 * reset the identity to zero and the parent to null, so an actor keeps no identity from an earlier
 * use.
 */
using UnityEngine;
using Common.Tools.Behaviour;

namespace Modules.Game.Core.View.Actor.Base
{
    public abstract class DisplayActor : CachedBehaviour
    {
        #region Fields

        /// <summary>
        /// Logical owner; SetParent keeps it in step with the transform parent.
        /// </summary>
        protected DisplayActorContainer _parent;
        
        protected int _id;
        /// <summary>
        /// Tile views set this to 1, and TileViewProviderService uses that value as the binding
        /// key.
        /// </summary>
        protected int _label;
        protected int _marker;
        protected long _timestamp;

        #endregion
        
        #region Properties

        public DisplayActorContainer Parent => _parent;
        public int Id => _id;
        public int Label => _label;
        public int Marker => _marker;
        public long Timestamp => _timestamp;

        #endregion
        

        #region Methods

        /// <summary>
        /// Sets both the logical parent and the Unity transform parent. The transform goes under
        /// the container's GetRootTransform, which a subclass may point somewhere other than the
        /// container itself. Passing null moves the transform to the scene root.
        /// </summary>
        public void SetParent(DisplayActorContainer parent)
        {
            _parent = parent;
            GetCachedTransform().parent = parent != null ? parent.GetRootTransform() : null;
        }

        public void SetId(int id)
        {
            _id = id;
        }

        public void SetLabel(int label)
        {
            _label = label;
        }

        public void SetMarker(int marker)
        {
            _marker = marker;
        }

        public void SetTimestamp(long timestamp)
        {
            _timestamp = timestamp;
        }

        /// <summary>
        /// World-space position, unlike SetLocalPosition, which is relative to the transform
        /// parent.
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            GetCachedTransform().position = position;
        }

        public void SetLocalPosition(Vector3 position)
        {
            GetCachedTransform().localPosition = position;
        }
        
        public void SetLocalRotation(Quaternion rotation)
        {
            GetCachedTransform().localRotation = rotation;
        }

        /// <summary>
        /// Sets localScale, so the size on screen still multiplies with the scales of the parents.
        /// </summary>
        public void SetScale(Vector3 scale)
        {
            GetCachedTransform().localScale = scale;
        }

        public void SetActive(bool isActive)
        {
            GetCachedObject().SetActive(isActive);
        }

        public Vector3 GetPosition()
        {
            return GetCachedTransform().position;
        }
        
        public Vector3 GetLocalPosition()
        {
            return GetCachedTransform().localPosition;
        }
        
        public Quaternion GetLocalRotation()
        {
            return GetCachedTransform().localRotation;
        }

        public Vector3 GetScale()
        {
            return GetCachedTransform().localScale;
        }

        #region Lifecycle

        protected override void Initialize()
        {
            base.Initialize();
            
            _parent = null;
            
            _id = 0;
            _label = 0;
            _marker = 0;
            _timestamp = 0;
        }
        
        protected override void Release()
        {
            _parent = null;
            
            _id = 0;
            _label = 0;
            _marker = 0;
            _timestamp = 0;
            
            base.Release();
        }

        #endregion

        #endregion
    }
}
