using Modules.Game.Core.Controller.Visual.Base.Timeline;

namespace Modules.Game.Core.Controller.Visual.Base.Types
{
    /// <summary>
    /// Called by a timeline when it reaches the time the callback was placed at.
    /// </summary>
    public delegate void AnimationCallback(AnimationTimeline timeline);
}
