/*
 * Powerup effect for the 3x3 group removal, with no behaviour beyond EffectActor.
 */
namespace Modules.Game.Core.View.Actor.Effects.PowerUp
{
    public class Remove3Group3x3PowerupActor : Base.EffectActor
    {
        #region Remove 3 Group 3x3 Powerup Actor Fields
        #endregion //================================================= Remove 3 Group 3x3 Powerup Actor Fields


        #region Remove 3 Group 3x3 Powerup Actor Propertures
        #endregion //===================== Remove 3 Group 3x3 Powerup Actor Propertures
    }
}
