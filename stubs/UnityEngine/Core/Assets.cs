// Stands in for Unity's asset types (TextAsset, Sprite, Texture2D, Material, Shader, AudioClip, Mesh, ScriptableObject): data kept, nothing drawn.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
        public long dataSize => data.LongLength;
        public override string ToString() => text;
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14, ETC_RGB4 = 34, ASTC_4x4 = 48 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        /// <summary>
        /// Fixed at 1, whatever the mipChain argument.
        /// </summary>
        public int mipmapCount => 1;
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color[Math.Max(0, width * height)];
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
        public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear;
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
        /// <summary>
        /// Unlike Unity, any earlier pixels are dropped and every pixel reads back as a default
        /// Color.
        /// </summary>
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            // reads only the size from a PNG header; pixels stay blank
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P') return false;
            Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
            return true;
        }
    }

    public enum SpriteMeshType { FullRect, Tight }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        /// <summary>
        /// Centered on the origin whatever the pivot, while Unity offsets the bounds by the pivot.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            var s = Create(texture, rect, pivot, pixelsPerUnit);
            s.border = border;
            return s;
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
            => Create(texture, rect, pivot, pixelsPerUnit);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude)
            => Create(texture, rect, pivot, pixelsPerUnit);
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>
        /// Gives a new shader for any name, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name)
        {
            // IDs count up from 1 in the order names are first seen, so they differ from Unity's.
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
        internal static string NameOf(int id) { foreach (var kv in ids) if (kv.Value == id) return kv.Key; return id.ToString(); }
        public int renderQueue { get; set; } = 2000;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> props = new Dictionary<string, object>();
        private readonly HashSet<string> keywords = new HashSet<string>();
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var kv in source.props) props[kv.Key] = kv.Value;
            keywords.UnionWith(source.keywords);
        }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        private T Get<T>(string n, T d) => props.TryGetValue(n, out var v) && v is T t ? t : d;
        /// <summary>
        /// True only for properties set on this material, while Unity checks the shader's
        /// properties.
        /// </summary>
        public bool HasProperty(string n) => props.ContainsKey(n);
        public bool HasProperty(int id) => HasProperty(Shader.NameOf(id));
        public void SetFloat(string n, float v) => props[n] = v;
        public void SetFloat(int id, float v) => SetFloat(Shader.NameOf(id), v);
        public float GetFloat(string n) => Get(n, 0f);
        public float GetFloat(int id) => GetFloat(Shader.NameOf(id));
        public void SetInt(string n, int v) => props[n] = (float)v;
        public void SetInt(int id, int v) => SetInt(Shader.NameOf(id), v);
        public int GetInt(string n) => (int)Get(n, 0f);
        public void SetColor(string n, Color v) => props[n] = v;
        public void SetColor(int id, Color v) => SetColor(Shader.NameOf(id), v);
        public Color GetColor(string n) => Get(n, Color.white);
        public Color GetColor(int id) => GetColor(Shader.NameOf(id));
        public void SetVector(string n, Vector4 v) => props[n] = v;
        public void SetVector(int id, Vector4 v) => SetVector(Shader.NameOf(id), v);
        public Vector4 GetVector(string n) => Get(n, Vector4.zero);
        public Vector4 GetVector(int id) => GetVector(Shader.NameOf(id));
        public void SetTexture(string n, Texture v) => props[n] = v;
        public void SetTexture(int id, Texture v) => SetTexture(Shader.NameOf(id), v);
        public Texture GetTexture(string n) => Get<Texture>(n, null);
        public Texture GetTexture(int id) => GetTexture(Shader.NameOf(id));
        public void EnableKeyword(string k) => keywords.Add(k);
        public void DisableKeyword(string k) => keywords.Remove(k);
        public bool IsKeywordEnabled(string k) => keywords.Contains(k);
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
        public int samples { get; internal set; }
        public int channels { get; internal set; } = 1;
        public int frequency { get; internal set; } = 44100;
        /// <summary>
        /// Always true, and no sample data is ever held.
        /// </summary>
        public bool LoadAudioData() => true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
