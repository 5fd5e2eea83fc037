namespace Common.Managers.Pool.Types.Delegate
{
/// <summary>
/// Called when pool preloading starts or finishes.
/// </summary>
public delegate void PoolCallback();
}
