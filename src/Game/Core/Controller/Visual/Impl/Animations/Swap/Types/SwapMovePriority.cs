namespace Modules.Game.Core.Controller.Visual.Impl.Animations.Swap.Types
{
    /// <summary>
    /// Which of the two swapped pieces moves in front.
    /// </summary>
    public enum SwapMovePriority
    {
        Primary,
        Secondary
    }
}
