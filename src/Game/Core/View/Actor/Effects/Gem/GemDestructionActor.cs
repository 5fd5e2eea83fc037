/*
 * Gem destruction effect that adds nothing to EffectActor.
 */
namespace Modules.Game.Core.View.Actor.Effects.Gem
{
    public class GemDestructionActor : Base.EffectActor
    {

    }
}
