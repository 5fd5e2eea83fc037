namespace Modules.Game.Core.Controller.Visual.Base
{
    /// <summary>
    /// Animation that acts on actors and tells whether one of them has the given id.
    /// </summary>
    public interface ITargetableAnimation
    {
        bool ContainsTarget(int targetId);
    }
}
