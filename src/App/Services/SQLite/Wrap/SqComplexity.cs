/*
 * Row keyed by level id whose complexity string holds a JSON int array of seeds.
 */
using Newtonsoft.Json;
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqComplexity
    {
        [PrimaryKey] public int levelId { get; set; }
        public byte[] data { get; set; }
        public string complexity;

        /// <summary>
        /// Picks a seed by cycling a 1-based number over the array. With three entries, 1 gives
        /// array[0], 3 gives array[2] because 3 % 3 is 0 and is mapped back to 3, and 4 wraps to
        /// array[0].
        /// </summary>
        public int GetTypeSeed(int number)
        {
            var array = JsonConvert.DeserializeObject<int[]>(complexity);
            number %= array.Length;
            if (number == 0) number = array.Length;
            return array[number - 1];
        }
    }
}
