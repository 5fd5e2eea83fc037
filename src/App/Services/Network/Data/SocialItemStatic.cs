/*
 * An experience amount tied to a social level and sublevel pair.
 */
namespace Modules.App.Services.Network.Data
{
    public class SocialItemStatic
    {
        public int id;
        public int level;
        public int sublevel;
        public int exp;
    }
}
