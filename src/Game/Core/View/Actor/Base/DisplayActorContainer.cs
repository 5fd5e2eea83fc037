/*
 * Adds a child list to InteractiveActor so actors can hold other actors. _children and
 * _childrenCount must move together: AddChild and RemoveChildAt update both and set or clear the
 * child's parent. The lookup methods match children by Unity instance id. The list exists only
 * after Initialize; before that, add, find and remove calls return null, false or -1.
 */
using Common.Tools.Collections.List;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Base
{
    public abstract class DisplayActorContainer : InteractiveActor
    {
        #region Fields

        /// <summary>
        /// Mirrors _children.size; GetChildAt and RemoveChildAt check their index against it.
        /// </summary>
        protected int _childrenCount;
        protected BetterList<DisplayActor> _children;
        
        #endregion
        

        #region Methods

        /// <summary>
        /// Transform that children are attached under; the container's own by default.
        /// </summary>
        public virtual Transform GetRootTransform()
        {
            return GetCachedTransform();
        }

        public int GetChildrenCount()
        {
            return _childrenCount;
        }
        
        /// <summary>
        /// Returns the live list, so changes made through it bypass _childrenCount.
        /// </summary>
        public BetterList<DisplayActor> GetChildren()
        {
            return _children;
        }

        /// <summary>
        /// Appends without a duplicate check, so adding the same child twice counts it twice. The
        /// child's transform is reparented through SetParent.
        /// </summary>
        public DisplayActor AddChild(DisplayActor child)
        {
            if (_children == null || child == null)
            {
                return null;
            }

            _children.Add(child);
            _childrenCount++;

            child.SetParent(this);

            return child;
        }

        public bool Contains(DisplayActor child)
        {
            if (_children == null || child == null)
            {
                return false;
            }

            bool isContains = false;

            // Reads the backing buffer directly, bounded by size rather than by the buffer's
            // length.
            DisplayActor[] buffer = _children.buffer;
            for (int i = 0, length = _children.size; i < length; i++)
            {
                DisplayActor actor = buffer[i];
                // Equal instance ids mean the same Unity object.
                if (actor.GetInstanceID() == child.GetInstanceID())
                {
                    isContains = true;
                    break;
                }
            }

            return isContains;
        }
        
        public DisplayActor GetChildAt(int index)
        {
            if (index < 0 || index >= _childrenCount)
            {
                return null;
            }

            return _children[index];
        }
        
        /// <summary>
        /// Returns the first matching index, or -1 when the child is absent or when the list or
        /// child is null.
        /// </summary>
        public int GetChildIndex(DisplayActor child)
        {
            if (_children == null || child == null)
            {
                return -1;
            }

            int index = -1;
            
            DisplayActor[] buffer = _children.buffer;
            for (int i = 0, length = _children.size; i < length; i++)
            {
                DisplayActor actor = buffer[i];
                if (actor.GetInstanceID() == child.GetInstanceID())
                {
                    index = i;
                    break;
                }
            }

            return index;
        }
        
        /// <summary>
        /// An absent child gives index -1, which RemoveChildAt turns into a no-op. The passed child
        /// is returned either way.
        /// </summary>
        public DisplayActor RemoveChild(DisplayActor child)
        {
            if (_children == null || child == null)
            {
                return null;
            }

            int index = GetChildIndex(child);
            RemoveChildAt(index);

            return child;
        }

        public DisplayActor RemoveChildAt(int index)
        {
            // Out-of-range indexes, including -1, return null and change nothing.
            if (index < 0 || index >= _childrenCount)
            {
                return null;
            }
            
            DisplayActor child = null;

            if (index != -1)
            {
                child = _children.RemoveAt(index);
                _childrenCount--;
                
                child.SetParent(null);
            }

            return child;
        }

        #region Lifecycle

        protected override void Initialize()
        {
            base.Initialize();

            _children = new BetterList<DisplayActor>();
            _childrenCount = 0;
        }

        /// <summary>
        /// Releases the list and zeroes the count, keeping the two consistent.
        /// </summary>
        protected override void Release()
        {
            if (_children != null)
            {
                _children.Release();
            }
            _childrenCount = 0;
            
            base.Release();
        }

        #endregion

        #endregion
    }
}
