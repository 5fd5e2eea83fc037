/*
 * Effect for the single-removal powerup; its SetColor tints a serialized list of particle systems.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.PowerUp
{
    public class RemoveOnePowerupActor : Base.EffectActor
    {
        #region Remove One Powerup Actor Fields

        [SerializeField] private List<ParticleSystem> _particles;

        #endregion //================================================== Remove One Powerup Actor Fields


        #region Remove One Powerup Actor Propertures
        #endregion //====================================== Remove One Powerup Actor Propertures

        public override void SetColor(Color color)
        {
            // An unassigned list returns without tinting; base SetColor is not called on any path.
            if (_particles == null) return;
            // The count is read once; a null entry in the list would throw at the startColor
            // assignment.
            for (int i = 0, cnt = _particles.Count; i < cnt; i++)
            {
                var ps = _particles[i];
                ps.startColor = color;
            }
        }
    }
}
