namespace Modules.Game.Core.Data.Types.Enum.Package
{
    /// <summary>
    /// Where a package's scores are shown: nowhere, at the centre of the match, at each unit, or
    /// at the cursor.
    /// </summary>
    public enum PackageScoresHandlingType
    {
        None,
        MatchCenter,
        UnitCenter,
        CursorCenter
    }
}
