/*
 * Activation effect that only overrides tinting. The color goes to the serialized particle and
 * renderer lists, and either list is skipped when it is unassigned.
 */
using Modules.Game.Core.View.Actor.Base;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.Booster
{
    public class SBoosterActivationActor : EffectActor
    {
        #region Fields

        [SerializeField]
        private List<ParticleSystem> _particles;
        
        [SerializeField]
        private List<Renderer> _renderers;

        #endregion
        
        #region Methods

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
                    // Setting material.color through Renderer.material gives each renderer its own
                    // material instance.
                    _renderers[i].material.color = color;
                }
            }
        }
        
        #endregion
    }
}
