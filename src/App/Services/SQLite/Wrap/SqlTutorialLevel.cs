/*
 * Row keyed by id with one integer numberLevel column.
 */
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqlTutorialLevel
    {
        [PrimaryKey]
        public int id { get; set; }

        public int numberLevel { get; set; }
    }
}
