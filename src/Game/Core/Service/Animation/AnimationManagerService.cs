/*
 * Keeps the registry of live animations, hands out animation ids and drives the per-frame updates.
 * Animations reach the registry through starting and stopping signals, whose handlers only add
 * them to pending add and remove lists. Update merges those lists into the registered list, then
 * updates each entry that is started or running. Because registration is deferred, the StopBy
 * loops never change the registered list while walking it. Initialize sizes the DOTween pools from
 * the grid and subscribes the handlers; until it runs, started animations are not queued here.
 */
using Common.Tools.Collections.List;
using DG.Tweening;
using Modules.Game.Core.Controller.Visual.Base;
using Modules.Game.Core.Controller.Task.Base.Types;
using Modules.Game.Core.Context;
using Modules.Game.Core.Data.Objects.Entity.Api;
using Modules.Game.Core.Service.Base;

namespace Modules.Game.Core.Service.Animation
{
    public class AnimationManagerService : ServiceBase, IUpdatableEntity
    {
        public AnimationManagerService(GameContext gameContext) : base(gameContext) { }

        public override void Initialize()
        {
            // Release runs first and removes any earlier subscriptions, so calling Initialize
            // again does not attach the handlers twice and queue every animation twice.
            Release();
            InitializeTweens();
            
            _animationStartingSignal.AddListener(AnimationStarting);
            _animationStoppingSignal.AddListener(AnimationStopping);
        }

        public override void Release()
        {
            _animationStartingSignal.RemoveListener(AnimationStarting);
            _animationStoppingSignal.RemoveListener(AnimationStopping);
        }

        /// <summary>
        /// Pre-increments the counter kept in the registry model, so ids start one above its
        /// current value: with LastAnimationId at 0 the first call returns 1 and the next returns
        /// 2. Contains identifies animations by these ids, so they must stay unique.
        /// </summary>
        public int GetId()
        {
            int currentId = _animationRegistryModel.LastAnimationId;
            currentId++;
            _animationRegistryModel.LastAnimationId = currentId;
            return currentId;
        }

        public void Start(AnimationBase animation)
        {
            if (animation == null)
            {
                return;
            }

            animation.Start();
        }
        
        public void Stop(AnimationBase animation)
        {
            if (animation == null)
            {
                return;
            }

            animation.Stop(false);
        }

        /// <summary>
        /// Stopping goes through Unregister, which only queues the removal, so the size read at
        /// loop start stays valid and the matched entries leave the list on the next Update.
        /// </summary>
        public void StopByLabel(int label)
        {
            BetterList<AnimationBase> registeredAnimations = _animationRegistryModel.RegisteredAnimations;

            AnimationBase[] animations = registeredAnimations.buffer;
            for (int i = 0, iMax = registeredAnimations.size; i < iMax; i++)
            {
                AnimationBase animation = animations[i];
                if (animation.Label == label)
                {
                    Stop(animation);    
                }
            }
        }
        
        /// <summary>
        /// Only animations implementing ITargetableAnimation can match; any other animation is
        /// skipped, even if it affects that target.
        /// </summary>
        public void StopByTargetId(int targetId)
        {
            BetterList<AnimationBase> registeredAnimations = _animationRegistryModel.RegisteredAnimations;

            AnimationBase[] animations = registeredAnimations.buffer;
            for (int i = 0, iMax = registeredAnimations.size; i < iMax; i++)
            {
                AnimationBase animation = animations[i];
                ITargetableAnimation targetableAnimation = animation as ITargetableAnimation;
                if (targetableAnimation != null)
                {                    
                    if (targetableAnimation.ContainsTarget(targetId))
                    {
                        Stop(animation);
                    }
                }
            }
        }
        
        public void StopByLabelAndTargetId(int label, int targetId)
        {
            BetterList<AnimationBase> registeredAnimations = _animationRegistryModel.RegisteredAnimations;

            AnimationBase[] animations = registeredAnimations.buffer;
            for (int i = 0, iMax = registeredAnimations.size; i < iMax; i++)
            {
                AnimationBase animation = animations[i];
                // The label is tested first, and the target lookup runs only for entries that pass
                // it and are targetable.
                if (animation.Label == label)
                {
                    ITargetableAnimation targetableAnimation = animation as ITargetableAnimation;
                    if (targetableAnimation != null)
                    {
                        if (targetableAnimation.ContainsTarget(targetId))
                        {
                            Stop(animation); 
                        }
                    }
                }
            }
        }

        public void StopAll()
        {
            BetterList<AnimationBase> registeredAnimations = _animationRegistryModel.RegisteredAnimations;

            AnimationBase[] animations = registeredAnimations.buffer;
            // Only merged entries are stopped; animations still waiting in the pending add list
            // are not in this loop. All stops happen before the registry model is reset.
            for (int i = 0, iMax = registeredAnimations.size; i < iMax; i++)
            {
                Stop(animations[i]);
            }
            
            _animationRegistryModel.Reset();
        }
        
        public void Update()
        {
            // Pending lists are merged first, so an animation started since the last frame gets
            // its first Update this frame and one stopped is no longer updated.
            UpdatePendingAnimations();
            
            BetterList<AnimationBase> registeredAnimations = _animationRegistryModel.RegisteredAnimations;

            AnimationBase[] animations = registeredAnimations.buffer;
            for (int i = 0, iMax = registeredAnimations.size; i < iMax; i++)
            {
                AnimationBase animation = animations[i];

                TaskState animationState = animation.State;
                // Entries in any other state stay registered but are not updated.
                if (animationState == TaskState.Started || animationState == TaskState.Running)
                {
                    animation.Update();
                }
            }
        }

        public void LateUpdate() { }

        public void FixedUpdate() { }

        private void InitializeTweens()
        {
            var grid = _fieldModel.Grid;
            var totalCount = grid.TotalCount;
            
            // Reserve capacity grows with the board: the per-cell constant times the grid's cell
            // count, so a reserve of 4 per cell on an 8 by 8 grid gives 256 tweens.
            int maxTweens = Data.Types.Const.Animation.AnimationConfigs.TweensReserveCountPerCell * totalCount;
            int maxSequences = Data.Types.Const.Animation.AnimationConfigs.SequenceReserveCountPerCell * totalCount;

            // DOTween starts with default recycling and safe mode both off and default logging,
            // and the tween and sequence pools are then reserved to the computed sizes.
            DOTween.Init(false, false, DG.Tweening.LogBehaviour.Default);
            DOTween.SetTweensCapacity(maxTweens, maxSequences);
        }

        private void AnimationStarting(AnimationBase animation)
        {
            Register(animation);
        }
        
        private void AnimationStopping(AnimationBase animation)
        {
            Unregister(animation);
        }
        
        private void Register(AnimationBase animation)
        {
            BetterList<AnimationBase> registeredAnimations = _animationRegistryModel.RegisteredAnimations;
            BetterList<AnimationBase> addAnimations = _animationRegistryModel.PendingAddAnimations;
            BetterList<AnimationBase> removeAnimations = _animationRegistryModel.PendingRemoveAnimations;

            // An animation that is registered and not awaiting removal is already live, so it is
            // not queued again. One that is registered but pending removal, or not registered at
            // all, is queued for adding.
            if (Contains(registeredAnimations, animation)
                && !Contains(removeAnimations, animation))
            {
                return;
            }
            
            addAnimations.Add(animation);
        }
        
        private void Unregister(AnimationBase animation)
        {
            BetterList<AnimationBase> registeredAnimations = _animationRegistryModel.RegisteredAnimations;
            BetterList<AnimationBase> removeAnimations = _animationRegistryModel.PendingRemoveAnimations;

            // Skips only when the animation is both registered and already queued for removal. An
            // animation still waiting in the add list is queued for removal too; adds are merged
            // before removes, so starting and stopping it in the same frame leaves it
            // unregistered.
            if (Contains(registeredAnimations, animation)
                && Contains(removeAnimations, animation))
            {
                return;
            }
            
            removeAnimations.Add(animation);
        }
        
        private void UpdatePendingAnimations()
        {
            BetterList<AnimationBase> registeredAnimations = _animationRegistryModel.RegisteredAnimations;
            BetterList<AnimationBase> addAnimations = _animationRegistryModel.PendingAddAnimations;
            AnimationBase[] addAnimationsBuffer = addAnimations.buffer;
            
            // Adds are applied before removes, and both lists are cleared afterwards, so each
            // queued entry is applied once per flush.
            for (int i = 0, iMax = addAnimations.size; i < iMax; i++)
            {
                registeredAnimations.Add(addAnimationsBuffer[i]);
            }
            
            BetterList<AnimationBase> removeAnimations = _animationRegistryModel.PendingRemoveAnimations;
            AnimationBase[] removeAnimationsBuffer = removeAnimations.buffer;
            
            for (int i = 0, iMax = removeAnimations.size; i < iMax; i++)
            {
                registeredAnimations.Remove(removeAnimationsBuffer[i]);
            }

            addAnimations.Clear();
            removeAnimations.Clear();
        }
        
        private bool Contains(BetterList<AnimationBase> animations, AnimationBase animation)
        {
            bool isContains = false;
            AnimationBase[] animationBuffer = animations.buffer;
            
            for (int i = 0, iMax = animations.size; i < iMax; i++)
            {
                AnimationBase current = animationBuffer[i];
                // Equality is by Id rather than by reference, so the ids handed out by GetId
                // decide identity.
                if (current.Id == animation.Id)
                {
                    isContains = true;
                    break;
                }
            }
            
            return isContains;
        }
    }
}
