/*
 * One purchasable product: its tag, package id, gold and bonus gold.
 */
namespace Modules.App.Services.Network.Data
{
    public class InAppsItem
    {
        public int id;
        public string tag;
        public string package_id;
        public int gold;
        public int gold_bonus;
    }
}
