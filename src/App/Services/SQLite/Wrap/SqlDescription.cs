/*
 * Row keyed by Id that records a user id together with static and locale version numbers.
 */
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqlDescription
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int UserId { get; set; }
        public int StaticVersion { get; set; }
        public int LocaleVersion { get; set; }
    }
}
