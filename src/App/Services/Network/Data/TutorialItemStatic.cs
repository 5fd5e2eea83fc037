/*
 * A tutorial definition: its type code plus a gold and permanent power-up reward, with title,
 * description and tag.
 */
namespace Modules.App.Services.Network.Data
{
    public class TutorialItemStatic
    {
        public int id;
        public int type;
        public int reward_gold;
        public int reward_perma_powerup_count;
        public int reward_perma_powerup_id;
        public string reward_title;
        public string reward_description;
        public string reward_tag;
    }
}
