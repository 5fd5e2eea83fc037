// Stand-in for the Unity engine: asset types (materials, shaders, sprites, textures, meshes, fonts, bundles).
// No art is loaded or drawn: textures keep their pixels in memory, the rest keep the values set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public class Shader : Object
    {
        /// <summary>
        /// Unity gives null for a shader it cannot find; this stub always returns a new Shader
        /// carrying the name, so a null check after it never fires.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; _properties = new Dictionary<string, object>(source._properties); name = source.name; }

        public Shader shader { get; set; }
        public Color color { get { return _properties.TryGetValue("_Color", out var c) ? (Color)c : Color.white; } set { _properties["_Color"] = value; } }
        public Texture mainTexture { get; set; }

        /// <summary>
        /// Unity asks the material's shader whether it has the property; this stub counts only
        /// names already set on this material.
        /// </summary>
        public bool HasProperty(string name) { return _properties.ContainsKey(name); }
        public void SetColor(string name, Color value) { _properties[name] = value; }
        public void SetColor(int nameId, Color value) { _properties[nameId.ToString()] = value; }
        public void SetFloat(string name, float value) { _properties[name] = value; }
        public void SetVector(string name, Vector4 value) { _properties[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { _properties[name + "_ST_offset"] = value; }
        public void SetTextureScale(string name, Vector2 value) { _properties[name + "_ST_scale"] = value; }
    }

    public sealed class ShaderVariantCollection : Object
    {
        public struct ShaderVariant
        {
            public Shader shader;
        }

        readonly List<ShaderVariant> _variants = new List<ShaderVariant>();
        /// <summary>
        /// Unity returns false and adds nothing when the variant is already in the collection; this
        /// stub always adds it and returns true.
        /// </summary>
        public bool Add(ShaderVariant variant) { _variants.Add(variant); return true; }
        public void WarmUp() { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        /// <summary>
        /// Unity clamps or repeats out-of-range coordinates by the wrap mode; here they index the
        /// array directly, so they throw or land in another row.
        /// </summary>
        public Color GetPixel(int x, int y) { return _pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color color) { _pixels[y * width + x] = color; }
        public void Apply() { }

        // Writes an uncompressed PNG of the pixels.
        public byte[] EncodeToPNG()
        {
            var raw = new System.IO.MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = GetPixel(x, y);
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new System.IO.MemoryStream();
            WriteInt(header, width); WriteInt(header, height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", header.ToArray());
            var z = new System.IO.MemoryStream();
            using (var zl = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zl);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(System.IO.Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }

        static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            var body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            s.Write(body, 0, body.Length);
            uint crc = 0xffffffff;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteInt(s, (int)~crc);
        }
    }

    public class Texture3D : Texture
    {
        Color32[] _pixels;

        public Texture3D(int width, int height, int depth, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.depth = depth;
        }

        public int depth { get; private set; }
        public void SetPixels32(Color32[] colors) { _pixels = colors; }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }
        public Vector2 pivot { get; private set; }

        /// <summary>
        /// Unity takes the pivot relative to the rect and reports Sprite.pivot in pixels; this stub
        /// stores the value and returns it as given.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, textureRect = rect, pivot = pivot };
        }
    }

    public class Mesh : Object
    {
        public int vertexCount { get; set; }
        public Color[] colors { get; set; }
    }

    public class Font : Object { }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        /// <summary>
        /// Nothing fills this stub's bundle, so Contains gives false, LoadAsset null and
        /// LoadAllAssets an empty array.
        /// </summary>
        public bool Contains(string name) { return _assets.ContainsKey(name); }
        public T LoadAsset<T>(string name) where T : Object { return _assets.TryGetValue(name, out var a) ? a as T : null; }
        public T[] LoadAllAssets<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var a in _assets.Values) if (a is T t) list.Add(t);
            return list.ToArray();
        }
        public void Unload(bool unloadAllLoadedObjects) { _assets.Clear(); }
    }

    public static class Caching
    {
        internal static readonly HashSet<string> Cached = new HashSet<string>();
        public static bool IsVersionCached(string url, int version) { return Cached.Contains(url + "#" + version); }
    }

    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }

    public static class RenderSettings
    {
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
        public static float ambientIntensity { get; set; } = 1f;
        public static Color ambientLight { get; set; }
        public static Color ambientSkyColor { get; set; }
        public static float flareStrength { get; set; } = 1f;
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogStartDistance { get; set; }
        public static float haloStrength { get; set; }
        public static float reflectionIntensity { get; set; } = 1f;
        public static Material skybox { get; set; }
    }
}
