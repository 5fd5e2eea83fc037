namespace Common.Managers.Pool.Types.Enum
{
/// <summary>
/// State of a pooled instance: idle in the pool, or handed out (spawned).
/// </summary>
public enum PoolEntryTag
{
    None,
    Pool,
    Spawn
}
}
