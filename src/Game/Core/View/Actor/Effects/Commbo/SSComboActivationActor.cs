/*
 * Combo activation effect with no members of its own; everything it does comes from the
 * EffectActor base.
 */
namespace Modules.Game.Core.View.Actor.Effects.Commbo
{
    public class SSComboActivationActor : Base.EffectActor
    {
        #region SS Combo Activation Actor Fields
        #endregion //============================================================= SS Combo Activation Actor Fields


        #region SS Combo Activation Actor Propertures
        #endregion //================================= SS Combo Activation Actor Propertures
    }
}
