/*
 * Row type whose content is kept as encrypted JSON in data. Encode serializes the object itself
 * and stores the cipher bytes. Decode reverses this and returns a fresh instance rather than
 * filling in this one.
 */
using System;
using Newtonsoft.Json;
using SQLite4Unity3d;

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqBundles
    {
        [PrimaryKey] public int id { get; set; }
        public byte[] data { get; set; }
        public string config;

        public void Encode(SQLEncode encode)
        {
            // data is cleared first so the serialized JSON does not contain the previous cipher
            // bytes.
            data = null;

            var jsStr = JsonConvert.SerializeObject(this);
            var dataB = encode.ToByte(jsStr);
            data = encode.Encode(dataB, dataB.Length);
        }

        public SqBundles Decode(SQLEncode decode)
        {
            // Null or empty data gives null, and so does JSON that fails to parse after decoding.
            if (data == null || data.Length == 0)
                return null;

            var dataB = decode.Decode(data, data.Length);
            var str = decode.ToString(dataB);

            try
            {
                return JsonConvert.DeserializeObject<SqBundles>(str);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
