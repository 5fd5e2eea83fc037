/*
 * Progress record keyed by id whose counters and dream-level flag travel inside the data bytes:
 * Encode turns the whole object into JSON, then into encoded bytes through SQLEncode, and Decode
 * reverses those steps.
 */
#region using directives

using System;
using Newtonsoft.Json;
using SQLite4Unity3d;

#endregion

namespace Modules.App.Services.SQLite.Wrap
{
    public class SqProgress
    {
        public bool completeDreamLevel;

        [PrimaryKey]
        public int id { get; set; }

        public byte[] data { get; set; }
        public int numberOfActionTheNet;
        public int numberOfActionColorBomb;
        public int numberScoreInALevel;

        public int numberOfActionTheSnozzcumber;
        public int numberOfRemovedStone;

        public int numberOfActionTheFrobbscottle;

        public void Encode(SQLEncode encode)
        {
            // Cleared first because Json.NET also writes the data property; otherwise each Encode
            // would nest the previous blob inside the new one.
            data = null;

            string json = JsonConvert.SerializeObject(this);

            byte[] bytesData = encode.ToByte(json);

            data = encode.Encode(bytesData, bytesData.Length);
        }

        /// <summary>
        /// Builds a new object and leaves this one untouched; empty data or JSON that fails to
        /// parse gives null.
        /// </summary>
        public SqProgress Decode(SQLEncode decode)
        {
            if (data == null || data.Length == 0) return null;

            byte[] bytesData = decode.Decode(data, data.Length);
            string json = decode.ToString(bytesData);
            try
            {
                SqProgress sqLevel = JsonConvert.DeserializeObject<SqProgress>(json);
                return sqLevel;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
