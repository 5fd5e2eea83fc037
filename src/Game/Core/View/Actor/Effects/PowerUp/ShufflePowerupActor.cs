/*
 * Shuffle powerup effect with no fields or behaviour of its own.
 */
namespace Modules.Game.Core.View.Actor.Effects.PowerUp
{
    public class ShufflePowerupActor : Base.EffectActor
    {
        #region Shuffle Powerup Actor Fields

        #endregion //================================================== Shuffle Powerup Actor Fields


        #region Shuffle Powerup Actor Propertures
        #endregion //====================================== Shuffle Powerup Actor Propertures
    }
}
