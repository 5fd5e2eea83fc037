/*
 * Kinds of highlight: None, or Basic, the only other member.
 */
namespace Modules.Game.Core.Data.Types.Enum.Highlight
{
    public enum HighlightType
    {
        None,
        Basic
    }
}
