/*
 * Symmetric byte cipher in the RC4 style: a 256-entry state S is shuffled from the key, then each
 * data byte is XORed with the next keystream byte. Encode resets the state first, so equal input
 * always gives equal output, and applying it twice restores the original. Decode simply calls
 * Encode.
 */
using System.Linq;
using System.Text;
using Application = UnityEngine.Application;

namespace Modules.App.Services.SQLite
{
    public class SQLEncode
    {
        private byte[] S = new byte[256];
        private readonly byte[] keyCopy;
        private byte[] key;
        private int x;
        private int y;

        public SQLEncode(byte[] key)
        {
            keyCopy = key;
        }

        /// <summary>
        /// Key scheduling: S starts as 0..255 and is swapped 256 times. j steps by S[i] plus the
        /// key byte at i modulo the key length. x and y go back to zero so each message starts the
        /// keystream afresh.
        /// </summary>
        private void init(byte[] key)
        {
            keyCopy.CopyTo(key, 0);
            x = 0;
            y = 0;
            var length = key.Length;
            int i;
            for (i = 0; i < 256; i++) S[i] = (byte) i;
            var j = 0;
            for (i = 0; i < 256; i++)
            {
                j = (j + S[i] + key[i % length]) % 256;
                S.Swap(i, j);
            }
        }

        public byte[] Encode(byte[] dataB, int size)
        {
            init(keyCopy);

            // Only the first size bytes are used. A size larger than the array simply takes the
            // whole array.
            var input = dataB.Take(size).ToArray();

            var output = new byte[input.Length];

            for (var i = 0; i < input.Length; i++)
                output[i] = (byte) (input[i] ^ keyItem());

            return output;
        }

        public byte[] Decode(byte[] dataB, int size)
        {
            init(keyCopy);

            return Encode(dataB, size);
        }
        
        public byte[] ToByte(string str)
        {
            return Encoding.ASCII.GetBytes(str);
        }

        public string ToString(byte[] data)
        {
            return Encoding.ASCII.GetString(data);
        }

        /// <summary>
        /// Each call moves x on by one and y by S[x], swaps the two entries, and returns S at (S[x]
        /// + S[y]) mod 256, changing S as it goes.
        /// </summary>
        private byte keyItem()
        {
            x = (x + 1) % 256;
            y = (y + S[x]) % 256;
            S.Swap(x, y);
            return S[(S[x] + S[y]) % 256];
        }
    }

    internal static class SwapExt
    {
        /// <summary>
        /// Swaps two elements in place. Both key scheduling and keystream generation use it.
        /// </summary>
        public static void Swap<T>(this T[] array, int index1, int index2)
        {
            var temp = array[index1];
            array[index1] = array[index2];
            array[index2] = temp;
        }
    }
}
