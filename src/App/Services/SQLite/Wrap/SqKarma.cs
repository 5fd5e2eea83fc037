/*
 * Row keyed by an auto-incremented id, storing a byte payload and a seedId field.
 */
#region using directives

using SQLite4Unity3d;

#endregion

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqKarma
    {
        [PrimaryKey]
        [AutoIncrement]
        public int id { get; set; }

        public byte[] data { get; set; }

        public int seedId;
    }
}
