namespace Modules.Game.Core.Data.Types.Const.Tweening
{
    /// <summary>
    /// Axes on which an effect follows its target.
    /// </summary>
    public enum FollowType
    {
        None,
        X,
        XY,
        XYZ
    }
}
