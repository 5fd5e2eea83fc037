/*
 * A numbered server setting whose value arrives as text.
 */
namespace Modules.App.Services.Network.Data
{
    public class ConstantStaticItem
    {
        public int id;
        public string name;
        public string value;

    }
}
