/*
 * A power-up type with its gold condition and reward count.
 */
namespace Modules.App.Services.Network.Data
{
    public class PowerUpItem
    {
        public int id;
        public string type;
        public int condition_gold;
        public int reward_count;  
    }
}
