/*
 * Integer layer constants for actors; the only value defined is None, which is 0.
 */
namespace Modules.Game.Core.Data.Types.Const.Actor
{
    public class ActorLayers
    {
        public const int None = 0;
    }
}
