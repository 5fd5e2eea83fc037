/*
 * Stores social items in two ways: a flat Items array addressed by 1-based id, and a dictionary
 * that groups items under level numbers. Reset empties both so they can be filled again.
 */
#region

using System.Collections.Generic;
using Modules.App.Data.Socials;
using Modules.App.Models.Base;

#endregion

namespace Modules.App.Models
{
    public class SocialModel : ModelBase
    {
        public SocialItem[] Items;

        public Dictionary<int, List<SocialItem>> Levels;

        public SocialModel()
        {
            Levels = new Dictionary<int, List<SocialItem>>();
        }

        public void Reset()
        {
            Items = null;
            Levels.Clear();
        }

        public bool HasLevel(int level)
        {
            return Levels.ContainsKey(level);
        }

        public void AddLevel(int level)
        {
            // Dictionary.Add throws if the level already exists, which is why AddItemWithLevel
            // checks first.
            Levels.Add(level, new List<SocialItem>());
        }

        public List<SocialItem> GetLevel(int level)
        {
            if (HasLevel(level))
            {
                return Levels[level];
            }
            return null;
        }

        public void AddItem(int level, SocialItem item)
        {
            // An item for a level that has not been added is dropped without notice.
            if (HasLevel(level))
            {
                Levels[level].Add(item);
            }
        }

        public SocialItem GetItemById(int id)
        {
            // Ids start at 1, so id 1 returns Items[0], while 0 or Length + 1 returns null. Items
            // must be assigned before this is called.
            if (id < 1 || id > Items.Length)
            {
                return null;
            }
            return Items[id - 1];
        }

        public void AddItemWithLevel(int level, SocialItem item)
        {
            if (!HasLevel(level))
            {
                AddLevel(level);
            }
            Levels[level].Add(item);
        }
    }
}
