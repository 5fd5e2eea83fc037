/*
 * Activation effect tinted through serialized particle and renderer lists, with its VFX root
 * rotated for a horizontal or vertical direction.
 */
using Modules.Game.Core.View.Actor.Base;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Booster
{
    public class HVBoosterActivationActor : EffectActor
    {
        #region Fields

        [SerializeField]
        private List<ParticleSystem> _particles;
        
        [SerializeField]
        private List<Renderer> _renderers;
        
        [SerializeField]
        private Transform _transformVFX;

        #endregion
        
        #region Methods

        /// <summary>
        /// Only the listed components are tinted; the ones EffectActor collected at Initialize are
        /// left alone.
        /// </summary>
        public override void SetColor(Color color)
        {
            if (_particles != null)
            {
                for (int i = 0, length = _particles.Count; i < length; i++)
                {
                    ParticleSystem particles = _particles[i];
                    particles.startColor = color;
                }
            }
            
            if (_renderers != null)
            {
                for (int i = 0, length = _renderers.Count; i < length; i++)
                {
                    _renderers[i].material.color = color;
                }
            }
        }

        public void SetDirection(bool isHorizontal)
        {
            // Sets world rotation: 90 degrees about z when horizontal and none otherwise, which
            // overrides any rotation inherited from parents.
            _transformVFX.rotation = Quaternion.Euler(0, 0, isHorizontal ? 90f : 0);
        }
        
        #endregion
    }
}
