/*
 * Activation effect whose tint goes to serialized lists of particles and renderers rather than to
 * the components EffectActor collects. Its VFX root can also be scaled up.
 */
using Modules.Game.Core.View.Actor.Base;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Booster
{
    public class BBoosterActivationActor : EffectActor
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

        public void SetSize(bool large)
        {
            // large gives 1.5 times scale on x and y with z kept at 1; otherwise the scale goes
            // back to 1.
            _transformVFX.localScale = !large ? new Vector3(1.0f, 1.0f, 1.0f) : new Vector3(1.5f, 1.5f, 1.0f);
        }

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
                    // Renderer.material gives each renderer its own material instance before the
                    // color is set.
                    _renderers[i].material.color = color;
                }
            }
        }
        
        #endregion
    }
}
