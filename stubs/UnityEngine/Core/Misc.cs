// Stands in for small Unity APIs: AssetBundle, Font, Gizmos, Cursor, QualitySettings, ImageConversion, SystemInfo,
// Profiling, AOT, Scripting, Assertions, Rendering and U2D.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private string path;
        public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0, 0);
        public static AssetBundle LoadFromFile(string path, uint crc) => LoadFromFile(path, crc, 0);
        /// <summary>
        /// Never opens the file, ignores crc and offset and never returns null, whereas Unity
        /// returns null when the bundle cannot be loaded.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) => new AssetBundle { path = path, name = Path.GetFileName(path) };
        /// <summary>
        /// The bundle's path plays no part in the lookup: every bundle asks the same AssetStore,
        /// unlike Unity, which loads only from the bundle's own contents.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object => AssetStore.Load(name, typeof(T)) as T;
        public Object LoadAsset(string name) => AssetStore.Load(name, typeof(Object));
        public Object LoadAsset(string name, Type type) => AssetStore.Load(name, type);
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var r = new AssetBundleRequest { result = AssetStore.Load(name, type) };
            r.Complete();
            return r;
        }
        public bool Contains(string name) => AssetStore.FindFile(name) != null;
        /// <summary>
        /// Only marks the bundle destroyed; the argument is ignored and loaded assets are kept,
        /// whereas Unity also destroys them when it is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public class AssetBundleRequest : ResourceRequest { }

    public sealed class Font : Object
    {
        public int fontSize { get; set; } = 14;
        public bool dynamic => true;
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public enum SkinWeights { OneBone = 1, TwoBones = 2, FourBones = 4, Unlimited = 255 }

    public static class QualitySettings
    {
        public static SkinWeights skinWeights { get; set; } = SkinWeights.FourBones;
    }

    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data) => tex != null && tex.LoadImage(data);
        public static bool LoadImage(Texture2D tex, byte[] data, bool markNonReadable) => LoadImage(tex, data);
    }

    public static class SystemInfo
    {
        public static int processorFrequency => 2000;
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool supported => false;
        public static bool enabled { get; set; }
        public static bool enableBinaryLog { get; set; }
        public static string logFile { get; set; } = "";
        public static uint usedHeapSize => (uint)GC.GetTotalMemory(false);
        public static long GetAllocatedMemoryForGraphicsDriver() => 0;
        public static int GetRuntimeMemorySize(Object o) => 0;
        public static uint GetTotalAllocatedMemory() => (uint)GC.GetTotalMemory(false);
        public static uint GetTotalReservedMemory() => (uint)GC.GetTotalMemory(false);
        public static uint GetTotalUnusedReservedMemory() => 0;
        public static uint GetMonoUsedSize() => (uint)GC.GetTotalMemory(false);
        public static uint GetMonoHeapSize() => (uint)GC.GetTotalMemory(false);
    }

    public class Sampler
    {
        public string name { get; private set; } = "";
        public bool isValid => false;
        public static Sampler Get(string name) => new Sampler { name = name ?? "" };
        public static int GetNames(List<string> names) { names?.Clear(); return 0; }
    }

    public class Recorder
    {
        public bool isValid => false;
        public bool enabled { get; set; }
        public int sampleBlockCount => 0;
        public long elapsedNanoseconds => 0;
        public static Recorder Get(string samplerName) => new Recorder();
        public void CollectFromAllThreads() { }
        public void FilterToCurrentThread() { }
    }
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute { public MonoPInvokeCallbackAttribute(Type type) { } }
}

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute { }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception { public AssertionException(string message) : base(message) { } }

    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null) { if (!condition) throw new AssertionException(message ?? "Value was False"); }
        public static void IsFalse(bool condition, string message = null) { if (condition) throw new AssertionException(message ?? "Value was True"); }
        public static void IsNotNull(object value, string message = null) { if (value == null || value is Object o && o == null) throw new AssertionException(message ?? "Value was Null"); }
        public static void IsNull(object value, string message = null) { if (!(value == null || value is Object o && o == null)) throw new AssertionException(message ?? "Value was not Null"); }
        public static void AreEqual<T>(T expected, T actual, string message = null) { if (!EqualityComparer<T>.Default.Equals(expected, actual)) throw new AssertionException(message ?? $"Values are not equal: {expected} != {actual}"); }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        private readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        public int spriteCount => sprites.Count;
        /// <summary>
        /// Any name gives a sprite, made on first request from a 100x100 texture and cached, while
        /// Unity returns null for a name not in the atlas.
        /// </summary>
        public Sprite GetSprite(string name)
        {
            if (!sprites.TryGetValue(name, out var s))
            {
                var tex = new Texture2D(100, 100) { name = name };
                sprites[name] = s = Sprite.Create(tex, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
                s.name = name;
            }
            return s;
        }
    }
}
