/*
 * String key for the hint shine material, which is the only material key declared.
 */
namespace Modules.Game.Core.Data.Types.Const.Assets
{
    public class MaterialLibrary
    {
        public static readonly string HintShine = "hint_shine";
    }
}
