/*
 * Drives a Spine-animated cat on track 0 through a small state machine. ChangeState switches the
 * animation at once when the cat is idle or the change is forced; otherwise it queues the state.
 * Animation_Complete applies the queued state when a clip ends and falls back to Idle when nothing
 * is queued. Spine events fire a one-shot callback set with SetActionOnceCallback. Taps from
 * SpineClick reach _actionCharacterTap unless LockInput(true) was called. SetColors recolors the
 * cat's materials.
 */
using Modules.App.Controller.Characters;
using Spine;
using Spine.Unity;
using System;
using UnityEngine;

namespace Modules.App.Controller.Characters
{
    /// <summary>
    /// These names are passed to SetAnimation, so each must match an animation name in the skeleton
    /// data exactly.
    /// </summary>
    public class CatCharacterAnimations
    {
        public static readonly string Idle = "IDLE";
        public static readonly string Boer = "Boer";
        public static readonly string Maracas = "Maracas";
        public static readonly string WithPaw = "Deft_paw";
        public static readonly string Suspecting = "Suspecting";
        public static readonly string Scared = "Scared";
        public static readonly string Handsup = "HandsUp";
        public static readonly string TNT = "TNT";
        public static readonly string Tap = "Tap";
        public static readonly string Pick = "Pick";

        public static readonly string VictoryBegin = "Victory_begin";
        public static readonly string VictoryLoop = "Victory_cycle";
        public static readonly string VictoryEnd = "Victory_end";
    }

    /// <summary>
    /// Event names matched in Animation_Event; each one triggers the pending one-shot callback.
    /// </summary>
    public class CatCharacterEvents
    {
        public static readonly string BoerAction = "act_boer";
        public static readonly string PickAction = "act_pick";
        public static readonly string TNTAction = "act_tnt";
    }

    public class CatCharacterController : MonoBehaviour
    {
        [SerializeField] SkeletonAnimation _skeletonAnimator = default;
        [SerializeField] SpineClick _spineClick = default;
        [SerializeField] Material[] _catMaterials = default;

        public bool bForceChange;
        public bool bIdle;
        public bool bBoer;
        public bool bMaracas;
        public bool bSus;
        public bool bPaw;
        public bool bScared;
        public bool bHandsup;
        public bool bTNT;
        public bool bTap;
        public bool bPick;
        public bool bVictoryBegin;
        public bool bVictoryLoop;
        public bool bVictoryEnd;

        /// <summary>
        /// Cached in Start. Until then it is null and UpdateState does nothing.
        /// </summary>
        Spine.AnimationState _animationState;
        CatCharacterState _characterState;
        /// <summary>
        /// State to apply when the current clip completes. None means nothing is queued.
        /// </summary>
        CatCharacterState _nextCharacterState;
        bool _lockInput;
        /// <summary>
        /// Consumed by the first matching Spine event, then cleared.
        /// </summary>
        Action _actionOnceCallback;
        public Action _actionCharacterTap;

        void Start()
        {
            // Every handler subscribed here is removed in OnDestroy.
            _spineClick._actionSpineTap += OnTap;

            _skeletonAnimator.state.Event += Animation_Event;
            _skeletonAnimator.state.Complete += Animation_Complete;
            _animationState = _skeletonAnimator.state;

            // Queuing Idle makes the first clip completion switch the cat to the looping idle
            // animation.
            _nextCharacterState = CatCharacterState.Idle;

            _lockInput = false;
        }
        void OnDestroy()
        {
            _spineClick._actionSpineTap -= OnTap;
            _skeletonAnimator.state.Event -= Animation_Event;
            _skeletonAnimator.state.Complete -= Animation_Complete;
        }

        public void OnTap()
        {
            // Taps are ignored while input is locked or when no handler is assigned.
            if (_actionCharacterTap != null && !_lockInput)
            {
                _actionCharacterTap();
            }
        }

        public void LockInput(bool locked)
        {
            _lockInput = locked;
        }

        void Animation_Event(Spine.AnimationState state, int trackIndex, Spine.Event @event)
        {
            // All three events are handled the same way: the callback runs and is then cleared, so
            // it fires at most once. A second matching event in the same clip does nothing.
            if (String.Equals(@event.Data.Name, CatCharacterEvents.BoerAction))
            {
                if (_actionOnceCallback != null)
                {
                    _actionOnceCallback();
                }
                _actionOnceCallback = null;
            }
            if (String.Equals(@event.Data.Name, CatCharacterEvents.PickAction))
            {
                if (_actionOnceCallback != null)
                {
                    _actionOnceCallback();
                }
                _actionOnceCallback = null;
            }
            if (String.Equals(@event.Data.Name, CatCharacterEvents.TNTAction))
            {
                if (_actionOnceCallback != null)
                {
                    _actionOnceCallback();
                }
                _actionOnceCallback = null;
            }
        }

        void Animation_Complete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            // For looping clips, Complete fires at the end of every loop. With nothing queued,
            // returning early keeps the loop running instead of restarting it.
            bool loopedAnimation = state.Tracks.Items[trackIndex].Loop;
            if (loopedAnimation && _nextCharacterState == CatCharacterState.None)
            {
                return; // no need
            }

            // VictoryBegin always chains into VictoryLoop, overriding anything queued. For
            // example, a Tap queued during VictoryBegin is discarded and the loop starts.
            if (_characterState == CatCharacterState.VictoryBegin)
            {
                _nextCharacterState = CatCharacterState.VictoryLoop;
            }

            // The queue is consumed here. For example, when Maracas finishes with nothing queued,
            // the next state is None, which becomes Idle.
            _characterState = _nextCharacterState;
            _nextCharacterState = CatCharacterState.None;
            if (_characterState == CatCharacterState.None)
            {
                _characterState = CatCharacterState.Idle;
            }

            UpdateState();
        }
        public void SetColors(Color catTint, Color catRim)
        {
            foreach (var material in _catMaterials)
            {
                // The materials' shader must expose these _MainColor and _RimColor properties.
                // Every material in the array gets both colors.
                material.SetColor("_MainColor", catTint);
                material.SetColor("_RimColor", catRim);
            }
        }

        public void SetActionOnceCallback(Action callback)
        {
            // Replaces any callback still pending from an earlier call.
            _actionOnceCallback = callback;
        }

        public void ChangeState(CatCharacterState characterState, bool forceChange = false, Action actionCallback = null)
        {
            // An immediate switch happens only from Idle or when forced, and it clears the queue.
            // A forced change also leaves VictoryLoop, because the loop guard below applies only
            // to queued requests.
            if (_characterState == CatCharacterState.Idle || forceChange)
            {
                if (characterState == CatCharacterState.Tap && _characterState == CatCharacterState.Tap)
                {
                    return; // already in this state
                }
                // Requesting VictoryBegin during VictoryBegin or VictoryLoop is ignored, so the
                // victory sequence does not restart.
                if (characterState == CatCharacterState.VictoryBegin &&
                    (_characterState == CatCharacterState.VictoryLoop || _characterState == CatCharacterState.VictoryBegin))
                {
                    return; // already in this state
                }

                _characterState = characterState;
                _nextCharacterState = CatCharacterState.None;
                UpdateState();
            }
            else
            {
                if (_characterState == CatCharacterState.VictoryLoop && characterState != CatCharacterState.VictoryEnd)
                {
                    // victory loop cannot switch to anything else, except from ending it
                    return;
                }
                // Re-requesting the playing state queues Idle instead of replaying it. For
                // example, ChangeState(Maracas) while Maracas plays returns the cat to Idle
                // afterward. Any other state replaces whatever was queued.
                if (_characterState == characterState)
                {
                    _nextCharacterState = CatCharacterState.Idle;
                }
                else
                {
                    _nextCharacterState = characterState;
                }
            }
        }

        void UpdateState()
        {
            if (_animationState == null)
            {
                return;
            }

            switch (_characterState)
            {
                case CatCharacterState.None: break;
                // Only Idle and VictoryLoop loop. Every other clip plays once and then raises
                // Complete, which advances the state machine.
                case CatCharacterState.Idle: _animationState.SetAnimation(0, CatCharacterAnimations.Idle, true); break;
                case CatCharacterState.Maracas: _animationState.SetAnimation(0, CatCharacterAnimations.Maracas, false); break;
                case CatCharacterState.HandsUp: _animationState.SetAnimation(0, CatCharacterAnimations.Handsup, false); break;
                case CatCharacterState.Suspect: _animationState.SetAnimation(0, CatCharacterAnimations.Suspecting, false); break;
                case CatCharacterState.WithPick: _animationState.SetAnimation(0, CatCharacterAnimations.Pick, false); break;
                case CatCharacterState.WithBoer: _animationState.SetAnimation(0, CatCharacterAnimations.Boer, false); break;
                case CatCharacterState.WithPaw: _animationState.SetAnimation(0, CatCharacterAnimations.WithPaw, false); break;
                case CatCharacterState.TNT: _animationState.SetAnimation(0, CatCharacterAnimations.TNT, false); break;
                case CatCharacterState.Scared: _animationState.SetAnimation(0, CatCharacterAnimations.Scared, false); break;
                case CatCharacterState.Tap: _animationState.SetAnimation(0, CatCharacterAnimations.Tap, false); break;
                case CatCharacterState.VictoryBegin: _animationState.SetAnimation(0, CatCharacterAnimations.VictoryBegin, false); break;
                case CatCharacterState.VictoryLoop: _animationState.SetAnimation(0, CatCharacterAnimations.VictoryLoop, true); break;
                case CatCharacterState.VictoryEnd: _animationState.SetAnimation(0, CatCharacterAnimations.VictoryEnd, false); break;
                default: break;
            }
        }
    }
}
