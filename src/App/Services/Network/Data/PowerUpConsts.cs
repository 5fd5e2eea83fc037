/*
 * Static power-up ids that ConstantStatic.ApplyPowerUpValues fills by type name; each stays 0
 * until it is set.
 */
namespace Modules.App.Services.Network.Data
{
    public class PowerUpConsts
    {
        public static int RemoveOne;
        public static int RemoveLine;
        public static int SwapTwo;
        public static int Remove3Area3x3;
        public static int Shuffle;
    }

}
