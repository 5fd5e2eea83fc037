// Stand-in for the messaging app's ("Lanmeza") HTTP API: the profile, contacts, messages, presence and photos of four
// made-up users. The token says who "me" is: "token-<id>" or "token-<id>-<anything>" for u1..u4 (the client drops
// tokens shorter than 30 characters, so it needs the long form). An unknown token gets status 5 (NOT_AUTHENTICATED).
// A contact "Has" the game when the game's server knows its lanmeza id; u4 has blocked the game's messages (status 12).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    class Lanmeza
    {
        class Person
        {
            public string Id, Name, Photo;
            public bool BlocksGame;
        }

        static readonly Person[] People =
        {
            new Person { Id = "u1", Name = "Ada", Photo = "photo-u1" },
            new Person { Id = "u2", Name = "Ben", Photo = "photo-u2" },
            new Person { Id = "u3", Name = "Cleo", Photo = "photo-u3" },
            new Person { Id = "u4", Name = "Dan", Photo = string.Empty, BlocksGame = true },
        };

        readonly GameServer _game;
        readonly List<JObject> _messages = new List<JObject>();

        public Lanmeza(GameServer game)
        {
            _game = game;
        }

        public (int, string, byte[]) Handle(string method, string name, NameValueCollection query, string body)
        {
            if (method == "GET" && name == "photo_download")
            {
                Person owner = People.FirstOrDefault(p => p.Photo != string.Empty && p.Photo == query["object_id"]);
                return owner == null ? (404, "text/plain", new byte[0]) : (200, "image/png", Png(owner.Id));
            }

            if (method != "POST") return (404, "text/plain", new byte[0]);
            JObject request;
            try
            {
                request = JObject.Parse(body);
            }
            catch (JsonException)
            {
                return (400, "text/plain", new byte[0]);
            }

            string token = (string)request["token"];
            Person me = People.FirstOrDefault(p => token != null && (token == "token-" + p.Id || token.StartsWith("token-" + p.Id + "-")));
            int status = me == null ? 5 : 0;
            object reply = null;
            switch (name)
            {
                case "get_profile":
                    reply = new { status, Id = me?.Id ?? string.Empty, Name = me?.Name ?? string.Empty, Photo = me?.Photo ?? string.Empty };
                    break;
                case "get_contacts":
                    reply = new { status, AppAddressBook = People.Where(p => me != null && p != me)
                        .ToDictionary(p => p.Id, p => new { p.Name, p.Photo, Has = _game.FindByLanmeza(p.Id) != null }) };
                    break;
                case "send_message":
                    Person to = People.FirstOrDefault(p => p != me && p.Id == (string)request["dest"]);
                    status = me == null ? 5 : to == null ? 9 : to.BlocksGame ? 12 : 0;
                    if (status == 0)
                    {
                        request.Remove("token");
                        request["from"] = me.Id;
                        _messages.Add(request);
                        System.Console.WriteLine("message {0} -> {1}: {2}", me.Id, to.Id, request.ToString(Formatting.None));
                    }
                    reply = new { status, seq = (int?)request["seq"] ?? 0 };
                    break;
                case "on_active_user":
                    reply = new { status };
                    break;
            }
            return reply == null ? (404, "text/plain", new byte[0]) : (200, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply)));
        }

        // An 8x8 PNG of one colour drawn from the seed.
        static byte[] Png(string seed)
        {
            int colour = seed.Aggregate(17, (hash, c) => hash * 31 + c);
            var pixels = new byte[8 * (1 + 8 * 3)];
            for (int row = 0; row < 8; row++)
            {
                for (int x = 0; x < 8; x++)
                {
                    pixels[row * 25 + 1 + x * 3] = (byte)colour;
                    pixels[row * 25 + 2 + x * 3] = (byte)(colour >> 8);
                    pixels[row * 25 + 3 + x * 3] = (byte)(colour >> 16);
                }
            }
            var packed = new MemoryStream();
            using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal, true)) zlib.Write(pixels, 0, pixels.Length);

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, 8, 0, 0, 0, 8, 8, 2, 0, 0, 0 });
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] head = Encoding.ASCII.GetBytes(type);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Concat(data))
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            png.Write(BigEndian((uint)data.Length));
            png.Write(head);
            png.Write(data);
            png.Write(BigEndian(~crc));
        }

        static byte[] BigEndian(uint value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
