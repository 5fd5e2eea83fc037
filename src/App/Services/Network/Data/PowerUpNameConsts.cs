/*
 * The five power-up type names, each identical to a case label in
 * ConstantStatic.ApplyPowerUpValues and to a PowerUpConsts field name.
 */
namespace Modules.App.Services.Network.Data
{
    public class PowerUpNameConsts
    {
        public const string RemoveOne = "RemoveOne";
        public const string RemoveLine = "RemoveLine";
        public const string SwapTwo = "SwapTwo";
        public const string Remove3Area3x3 = "Remove3Area3x3";
        public const string Shuffle = "Shuffle";

    }

}
