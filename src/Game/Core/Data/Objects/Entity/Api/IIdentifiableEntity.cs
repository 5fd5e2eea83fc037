namespace Modules.Game.Core.Data.Objects.Entity.Api
{
    /// <summary>
    /// Entity kept in a registry by id, with a label (kind), a marker (registration state) and the
    /// time of its last change.
    /// </summary>
    public interface IIdentifiableEntity
    {
        int Id { get; }
        int Label { get; }
        int Marker { get; }
        long Timestamp { get; }

        void SetId(int id);
        void SetLabel(int label);
        void SetMarker(int marker);
        void SetTimestamp(long timestamp);
    }
}
