/*
 * Drives visual effects made of particle systems, legacy Animation components and an Animator
 * found anywhere under the actor. Initialize collects them once, including inactive children. Play
 * and Stop fan out to the three groups in the same order, skipping a group when nothing was found.
 * SetColor tints only particle start colors and does not call GameActor.SetColor, so child actors
 * are not recolored. Subclasses override the virtual steps to change one group.
 */
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Base
{
    public class EffectActor : GameActor
    {
        #region Fields

        protected ParticleSystem[] _particleSystems;
        protected UnityEngine.Animation[] _animations;
        protected Animator _animator;
        
        /// <summary>
        /// State hash used by PlayAnimator. It stays 0 until SetAnimatorStateHash is called, and is
        /// passed to Animator.Play as it stands.
        /// </summary>
        protected int _animatorStateHash;

        #endregion
        
        #region Properties

        public ParticleSystem[] ParticleSystems => _particleSystems;
        public UnityEngine.Animation[] Animations => _animations;
        public Animator Animator => _animator;

        #endregion
        

        #region Methods

        protected override void Initialize()
        {
            base.Initialize();
            
            // The true argument includes inactive objects, so effects that start disabled are
            // still collected.
            _particleSystems = GetComponentsInChildren<ParticleSystem>(true);
            _animations = GetComponentsInChildren<UnityEngine.Animation>(true);
            // Only the first Animator found is kept.
            _animator = GetComponentInChildren<Animator>(true);
            _animatorStateHash = 0;
        }

        public virtual void Play()
        {
            PlayParticles();
            PlayAnimations();
            PlayAnimator();
        }
        
        public virtual void Stop()
        {
            StopParticles();
            StopAnimations();
            StopAnimator();
        }

        /// <summary>
        /// Sets startColor on each collected particle system; particles already emitted keep their
        /// color.
        /// </summary>
        public override void SetColor(Color color)
        {
            if (_particleSystems == null)
            {
                return;
            }

            for (int i = 0, length = _particleSystems.Length; i < length; i++)
            {
                ParticleSystem particles = _particleSystems[i];
                particles.startColor = color;
            }
        }

        /// <summary>
        /// Takes effect on the next PlayAnimator or Play call.
        /// </summary>
        public virtual void SetAnimatorStateHash(int hash)
        {
            _animatorStateHash = hash;
        }

        public virtual void PlayParticles()
        {
            if (_particleSystems == null)
            {
                return;
            }

            for (int i = 0, length = _particleSystems.Length; i < length; i++)
            {
                ParticleSystem particles = _particleSystems[i];
                particles.Play();
            }
        }
        
        public virtual void PlayAnimations()
        {
            if (_animations == null)
            {
                return;
            }

            for (int i = 0, length = _animations.Length; i < length; i++)
            {
                UnityEngine.Animation animation = _animations[i];
                animation.Play();
            }
        }
        
        public virtual void PlayAnimator()
        {
            if (_animator == null)
            {
                return;
            }

            _animator.Play(_animatorStateHash);
        }

        public virtual void StopParticles()
        {
            if (_particleSystems == null)
            {
                return;
            }

            for (int i = 0, length = _particleSystems.Length; i < length; i++)
            {
                ParticleSystem particles = _particleSystems[i];
                particles.Stop();
            }
        }
        
        public virtual void StopAnimations()
        {
            if (_animations == null)
            {
                return;
            }

            for (int i = 0, length = _animations.Length; i < length; i++)
            {
                UnityEngine.Animation animation = _animations[i];
                animation.Stop();
            }
        }

        public virtual void StopAnimator()
        {
            if (_animator == null)
            {
                return;
            }

            _animator.Stop();
        }
        
        #endregion
    }
}
