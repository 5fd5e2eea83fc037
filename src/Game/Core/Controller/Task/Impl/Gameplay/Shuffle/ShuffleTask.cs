/*
 * Animates a board shuffle: each element's view travels from its current screen position to the
 * world position of its element's grid cell, along a spiral around the origin. Initialize prepares
 * a container at the shuffle sorting depth. Run builds one path animation per view inside a
 * timeline whose starts are staggered, and that timeline's completion callback marks the task
 * complete. Release empties the container and removes it.
 */
using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.game.api;
using Modules.Game.Core.Controller.Task.Base;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Controller.Visual.Base.Timeline;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Types.Const.Animation;
using Modules.Game.Core.Data.Types.Const.Layer;
using Modules.Game.Core.View.Actor.Base;
using Modules.Game.Core.View.Actor.Extensions;
using Modules.Game.Core.View.Actor.Views;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Modules.Game.Core.Controller.Task.Impl.Gameplay.Shuffle
{
    public class ShuffleTask : GameTask
    {
        private List<GElement> _elements;
        private GameActor      _shuffleContainer;

        public ShuffleTask(GameContext gameContext) : base(gameContext)
        {
        }

        public void Setup
        (
            List<GElement> elements
        )
        {
            _elements = elements;
        }

        protected override void Initialize()
        {
            base.Initialize();

            _shuffleContainer = _actorProviderService.GetContainer();

            _shuffleContainer.SetLocalZ(SortingLayers.ShuffleAnimation);
        }

        protected override void Run()
        {
            AnimationTimeline shuffleTimeline = _animationProviderService.GetTimeline();

            // Nineteen points: indexes 0 to 17 are sampled on the spiral and index 18 is the exact
            // destination. The same array is refilled for each element.
            Vector3[] path = new Vector3[19];
            Vector3 centerPosition = new Vector3(0, 0, 0);

            // These values are indexed like _elements, and the largest one normalizes each
            // element's start delay below.
            float[] distances  = _gridService.GetDistanceForShuffle(_elements, centerPosition, 0);
            float   maxDistace = Mathf.Max(distances);

            for (int i = 0, count = _elements.Count; i < count; i++)
            {
                GElement element      = _elements[i];
                PVector2 elementIndex = element.position;
                ElementView viewer    = _elementViewProviderService.GetView(element);
                Vector3 originPosition   = viewer.transform.position;
                Vector3 endPosition      = _gridService.GetPosition(elementIndex);
                Vector3 originDirection  = originPosition - centerPosition;
                Vector3 endDirection     = endPosition - centerPosition;
                float   originMagnitude  = originDirection.magnitude;
                float   endMagnitude     = endDirection.magnitude;
                // Angles become clockwise degrees from straight up. A direction of (1,0,0) gives
                // eulerAngles.z 270, so 360 - 270 = 90, which the Sin/Cos pair below maps back to
                // (distance, 0).
                float   originAngle      = 360 - Quaternion.FromToRotation(Vector3.up, originDirection).eulerAngles.z;
                float   endAngle         = 360 - Quaternion.FromToRotation(Vector3.up, endDirection).eulerAngles.z;

                // Đổi sang radians
                originAngle = Mathf.Deg2Rad * originAngle;
                // Adding 4π makes the view circle the origin two extra full turns before it
                // reaches its destination angle.
                endAngle    = Mathf.Deg2Rad * endAngle + 2 * Mathf.PI * 2;
                for (int partIndex = 0; partIndex < 18; partIndex++)
                {
                    // partIndex / 18 runs from 0 to 17/18, so the sampled points never reach the
                    // end and index 18 is filled separately.
                    float normalTime = partIndex / 18f;
                    float angle      = Mathf.Lerp(originAngle, endAngle, normalTime);
                    float distance   = Mathf.Lerp(originMagnitude, endMagnitude, normalTime);
                    // The radius wobbles by up to 1.1 units. At t = 1/6, sin(π/2) pushes the point
                    // 1.1 outward; at t = 1/2, sin(3π/2) pulls it 1.1 inward.
                    float bonus      = 1.1f * Mathf.Sin(normalTime * Mathf.PI * 3);

                    distance += bonus;

                    Vector3 direction = new Vector3(distance * Mathf.Sin(angle), distance * Mathf.Cos(angle), 0);

                    path[partIndex] = direction + centerPosition;
                }

                // Return endPosition to last point
                path[18] = endPosition;

                // Stops animations already targeting this view so they do not act on it alongside
                // the shuffle path.
                _animationManagerService.StopByTargetId(viewer.Id);

                // Add viewer to container (for animation not bound to its position)
                _actorContainerService.AddToContainer(_shuffleContainer, viewer, true);

                // Shuffle animation
                var shuffleMoveAnimation = _animationProviderService.GetShuffleMovePathAnimation
                (
                    viewer, path
                );

                // The element with the largest value starts at EffectConfigs.ShuffleInterval and
                // the others earlier. With values 2 and 4, the first starts after half the
                // interval.
                float durationRatio = distances[i] / maxDistace;

                float delayTime = Mathf.Lerp
                (
                    0,
                    EffectConfigs.ShuffleInterval,
                    durationRatio
                );

                shuffleTimeline.Insert
                (
                    delayTime,
                    shuffleMoveAnimation
                );
            }

            AnimationTimeline timeline = _animationProviderService.GetTimeline();

            timeline.Insert(0, shuffleTimeline);

            // Setting _conditionComplete here ties the task's completion to the end of the whole
            // shuffle.
            timeline.SetOnComplete(_ =>
            {
                _conditionComplete = true;
                return;
            });

            _animationManagerService.Start(timeline);
        }

        protected override void Complete()
        {
            _shuffleHandlingSuccessSignal.Dispatch();
        }

        protected override void Release()
        {
            _actorContainerService.RemoveAllFromContainer(_shuffleContainer);
            _actorManagerService.Remove(_shuffleContainer, false);

            _elements = null;

            base.Release();
        }
    }
}
