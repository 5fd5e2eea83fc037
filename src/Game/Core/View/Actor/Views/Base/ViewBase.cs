/*
 * Abstract base for composite views. Child GameActors are stored in a dictionary keyed by integer
 * constants. The dictionary is created lazily with a preset capacity. Getters return null for
 * missing keys, and SetProperty adds a key or overwrites it. Clear empties the map and Release
 * goes through Clear.
 */
using Modules.Game.Core.Data.Types.Const.Actor.View;
using System.Collections.Generic;

namespace Modules.Game.Core.View.Actor.Views.Base
{
    public abstract class ViewBase : Modules.Game.Core.View.Actor.Base.GameActor
    {
        #region Initialization

        /// <summary>
        /// This stays null until the first GetProperties call.
        /// </summary>
        protected Dictionary<int, Modules.Game.Core.View.Actor.Base.GameActor> _properties;

        protected ViewBase()
        {
        }

        #endregion //============================================================ Initialization


        #region Accessor Functions

        protected Dictionary<int, Modules.Game.Core.View.Actor.Base.GameActor> GetProperties()
        {
            // The ??= style assignment builds the dictionary on first use with the
            // ViewInitialPropsCount capacity and returns the same instance after that.
            return _properties ?? ( _properties = new Dictionary<int, Modules.Game.Core.View.Actor.Base.GameActor>(ViewProperties.ViewInitialPropsCount) );
        }

        protected Modules.Game.Core.View.Actor.Base.GameActor GetProperty(int key)
        {
            var properties = GetProperties();
            // On a miss, TryGetValue sets actor to null, so an unknown key returns null and does
            // not throw.
            properties.TryGetValue(key, out var actor);
            return actor;
        }

        protected Modules.Game.Core.View.Actor.Base.GameActor SetProperty(int key, Modules.Game.Core.View.Actor.Base.GameActor propertyActor)
        {
            var properties = GetProperties();
            // Each key holds at most one actor; a new value replaces the old one. A null actor is
            // stored as given.
            if (properties.ContainsKey(key))
            {
                properties[key] = propertyActor;
            }
            else
            {
                properties.Add(key, propertyActor);
            }
            return propertyActor;
        }

        #endregion //======================================================== Accessor Functions


        #region Clearing Functions

        public override void Clear()
        {
            // The null-conditional handles a view whose map was never created. Only the references
            // are dropped; the child actors themselves are left untouched.
            _properties?.Clear();
            base.Clear();
        }

        #endregion //========================================================= Clearing Functions


        #region De-Initialization

        protected override void Release()
        {
            // This goes through the virtual Clear, so any subclass override of Clear also runs on
            // release.
            Clear();
            base.Release();
        }

        #endregion //======================================================== De-Initialization
    }
}
