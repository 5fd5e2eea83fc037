/*
 * Adds recursive tinting and masking to containers, and exposes the display identity through
 * IIdentifiableEntity. SetColor and SetMask walk the first _childrenCount children and recurse
 * into those that are GameActors, skipping other display actors. A subclass that overrides either
 * method without calling base stops the recursion at itself.
 */
using Modules.Game.Core.Data.Objects.Entity.Api;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Base
{
    public class GameActor : DisplayActorContainer, IIdentifiableEntity
    {
        /// <summary>
        /// For example, a tile view holding a cell and a masker passes the color to both, and each
        /// applies its own override.
        /// </summary>
        public virtual void SetColor(Color color)
        {
            if (_childrenCount > 0)
            {
                for (int i = 0, length = _childrenCount; i < length; i++)
                {
                    DisplayActor child = _children[i];
                    
                    var gameChild = child as GameActor;
                    if (gameChild != null)
                    {
                        gameChild.SetColor(color);
                    }
                }
            }
        }

        public virtual void SetMask(bool isMasked)
        {
            if (_childrenCount > 0)
            {
                for (int i = 0, length = _childrenCount; i < length; i++)
                {
                    DisplayActor child = _children[i];
                    
                    var gameChild = child as GameActor;
                    if (gameChild != null)
                    {
                        gameChild.SetMask(isMasked);
                    }
                }
            }
        }

        /// <summary>
        /// Empty by default; subclasses override it.
        /// </summary>
        public virtual void Clear() { }

        #region IIdentifiableEntity impl

        /// <summary>
        /// The explicit interface members forward to the DisplayActor setters and getters, so
        /// entity code and view code share one identity.
        /// </summary>
        void IIdentifiableEntity.SetId(int id)
        {
            SetId(id);
        }

        void IIdentifiableEntity.SetLabel(int label)
        {
            SetLabel(label);
        }

        void IIdentifiableEntity.SetMarker(int marker)
        {
            SetMarker(marker);
        }

        void IIdentifiableEntity.SetTimestamp(long timestamp)
        {
            SetTimestamp(timestamp);
        }

        int IIdentifiableEntity.Id => Id;
        int IIdentifiableEntity.Label => Label;
        int IIdentifiableEntity.Marker => Marker;
        long IIdentifiableEntity.Timestamp => Timestamp;

        #endregion
    }
}
