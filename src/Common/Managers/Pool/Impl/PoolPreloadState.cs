/*
 * Holds one pool's preload plan and progress. PreparePreload fills the plan, while Preload and the
 * manager's coroutine advance the counters and flags.
 */
namespace Common.Managers.Pool.Impl
{
public class PoolPreloadState
{
    public int   PreloadCount;
    public int   PreloadFrames;
    public int   PerFrameCount;
    public int   RemaindForFramesCount;
    public int   PreloadedCount;
    public int   PreloadedFrames;
    public bool  IsPrepared;
    public bool  IsPreloaded;
}
}
