/*
 * Effect for the line-removal powerup that turns its VFX transform to match the line's
 * orientation.
 */
using UnityEngine;

namespace Modules.Game.Core.View.Actor.Effects.PowerUp
{
    public class RemoveLinePowerupActor : Base.EffectActor
    {
        #region Remove Line Powerup Actor Fields

        [SerializeField] private Transform _transformVFX;

        #endregion //================================================== Remove Line Powerup Actor Fields


        #region Remove Line Powerup Actor Propertures
        #endregion //====================================== Remove Line Powerup Actor Propertures


        #region Remove Line Powerup Actor Public Functions

        public void SetDirection(bool isHorizontal)
        {
            // Horizontal gives 90 degrees about Z and vertical gives 0. This sets world rotation,
            // so any rotation of a parent is overridden.
            _transformVFX.rotation = Quaternion.Euler(0, 0, !isHorizontal ? 0 : 90);
        }

        #endregion //============================== Remove Line Powerup Actor Public Functions
    }
}
