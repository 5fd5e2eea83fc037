namespace Common.Managers.Pool.Types.Enum
{
/// <summary>
/// What a limited pool does when a spawn finds the limit reached.
/// </summary>
public enum PoolLimitStrategy
{
    None,
    Error,
    Recycle,
    Grow
}
}
