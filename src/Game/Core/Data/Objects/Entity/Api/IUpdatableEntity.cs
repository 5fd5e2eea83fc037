namespace Modules.Game.Core.Data.Objects.Entity.Api
{
    /// <summary>
    /// Entity ticked by the heartbeat on each Unity Update, LateUpdate and FixedUpdate.
    /// </summary>
    public interface IUpdatableEntity
    {
        void Update();
        void LateUpdate();
        void FixedUpdate();
    }
}
