using System.Collections.Generic;
using Common.Tools.Collections.List;
using Modules.Game.Core.Context;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Assets;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.Data.Types.Const.Tweening;
using Modules.Game.Core.Service.Heartbeat;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Extensions;
using DG.Tweening;
using Modules.Game.Core.View.Actor.Base.Sprites;
using Modules.Game.Core.View.Actor.Effects.Booster;
using UnityEngine;
using Modules.Game.Core.Controller.Task.Base;
using Common.Extensions;

// ReSharper disable once CheckNamespace
namespace Modules.Game.Core.Controller.Visual.Base
{
    /// <summary>
    /// Base for effect animations with target following.
    /// </summary>
    public abstract class EffectAnimation : GameAnimation
    {
        /// <summary>
        /// Created by SetupEffect, which must assign it before Setup uses it.
        /// </summary>
        protected EffectActor _effectActor;

        protected Vector3 _position;

        protected bool _removeOnRelease;
        protected bool _playOnRun;

        protected DisplayActor _followTarget;
        protected FollowType   _followType;

        public EffectActor EffectActor => _effectActor;
        public DisplayActor FollowTarget => _followTarget;

        protected EffectAnimation(GameContext gameContext) : base(gameContext)
        {
        }

        /// <summary>
        /// Controls whether the effect actor is removed from managers when released.
        /// </summary>
        /// <param name="removeOnRelease">Whether to remove the actor on releasing</param>
        public virtual void SetRemoveOnRelease(bool removeOnRelease)
        {
            _removeOnRelease = removeOnRelease;
        }

        /// <summary>
        /// Determines if the animation should automatically play the FX on run.
        /// </summary>
        /// <param name="playOnRun">Whether to call Play on run</param>
        public virtual void SetPlayOnRun(bool playOnRun)
        {
            _playOnRun = playOnRun;
        }

        /// <summary>
        /// Configures an actor to follow and the axes to follow.
        /// Example: FollowType.XY to follow only X and Y.
        /// </summary>
        /// <param name="followTarget">Actor to track</param>
        /// <param name="followType">Axes to follow (X, XY, XYZ)</param>
        public virtual void SetFollowTarget(DisplayActor followTarget, FollowType followType = FollowType.XY)
        {
            _followTarget = followTarget;
            _followType   = followType;
        }

        public override bool ContainsTarget(int targetId)
        {
            // Without an actor the effect matches no target.
            if (_effectActor == null) return false;

            return _effectActor.Id == targetId;
        }

        /// <summary>
        /// Sets up the effect actor, places it at the given position and keeps it hidden until run.
        /// </summary>
        /// <param name="position">Local position of the effect</param>
        public virtual void Setup(Vector3 position)
        {
            _position = position;

            // The effect stays hidden until Run so it does not show during any start delay.
            SetupEffect();
            _effectActor.SetLocalPosition(_position);
            _effectActor.SetActive(false);
        }

        /// <summary>
        /// Override to create the specific effect actor.
        /// </summary>
        protected virtual void SetupEffect()
        {
        }

        protected override void Run()
        {
            _effectActor.SetActive(true);
            // With playOnRun false, only visibility changes and the caller must play the FX.
            if (_playOnRun) _effectActor.Play();
        }

        protected override void Release()
        {
            _followTarget = null;
            _followType   = FollowType.None;

            // The actor is always stopped and hidden, but only removed from the managers when
            // removeOnRelease is set; otherwise the owner keeps it.
            if (_effectActor != null)
            {
                _effectActor.Stop();
                _effectActor.SetActive(false);

                if (_removeOnRelease)
                {
                    _actorManagerService.Remove(_effectActor, false);
                }
            }

            // All settings go back to defaults so a pooled instance starts clean on its next use.
            _effectActor = null;

            _position        = Vector3.zero;
            _removeOnRelease = false;
            _playOnRun       = false;
            base.Release();
        }

        protected override void TickEnter(float deltaTime)
        {
            // Following is applied before the base tick, so the position is current for this
            // frame.
            if (_followTarget != null)
            {
                Vector3 targetPosition = _followTarget.GetPosition();
                Vector3 position       = _effectActor.GetPosition();

                // Axes not listed keep the effect's own value; FollowType.None leaves the position
                // untouched.
                switch (_followType)
                {
                    case FollowType.X:
                        position = new Vector3(targetPosition.x, position.y, position.z);
                        break;
                    case FollowType.XY:
                        position = new Vector3(targetPosition.x, targetPosition.y, position.z);
                        break;
                    case FollowType.XYZ:
                        position = new Vector3(targetPosition.x, targetPosition.y, targetPosition.z);
                        break;
                }

                _effectActor.SetPosition(position);
            }

            base.TickEnter(deltaTime);
        }
    }
}
