// Stands in for Unity's Resources: keys name files under Engine.AssetsFolder; missing art gives blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance) => AssetStore.Load(path, systemTypeInstance);
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The asset is loaded at once, so result is set before the request completes on the
            // next frame; in Unity the asset arrives only when isDone.
            var req = new ResourceRequest { result = Load(path, type) };
            Engine.AtNextFrame(req.Complete);
            return req;
        }
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type type)
        {
            var dir = AssetStore.FindDirectory(path);
            if (dir == null) return new Object[0];
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta"))
                .Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), type)).Where(o => o != null).ToArray();
        }
        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components / AssetBundles or GameManagers");
                return;
            }
            // Only the cache entries pointing at this asset are dropped; the object itself stays
            // alive and usable.
            AssetStore.Unload(assetToUnload);
        }
        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is freed; the operation just completes on the next frame.
            var op = new AsyncOperation();
            Engine.AtNextFrame(op.Complete);
            return op;
        }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfTypeAll(Type type) => Object.FindObjectsOfType(type, true).Concat(AssetStore.Loaded(type)).Distinct().ToArray();
        internal static void ClearCache() => AssetStore.Clear();
    }

    internal static class AssetStore
    {
        private static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        private static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv", ".lua" };

        internal static void Clear() { cache.Clear(); index = null; }
        internal static IEnumerable<Object> Loaded(Type type) => cache.Values.Where(o => o != null && type.IsInstanceOfType(o)).ToArray();
        internal static void Unload(Object asset)
        {
            foreach (var k in cache.Where(kv => ReferenceEquals(kv.Value, asset)).Select(kv => kv.Key).ToArray()) cache.Remove(k);
        }

        private static IEnumerable<string> Candidates(string key)
        {
            var k = key.Replace('\\', '/').TrimStart('/');
            yield return k;
            if (k.StartsWith("Assets/")) yield return k.Substring(7);
            yield return "Resources/" + k;
        }

        internal static string FindFile(string key)
        {
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(Engine.AssetsFolder)) return null;
            foreach (var c in Candidates(key))
            {
                var p = Path.Combine(Engine.AssetsFolder, c);
                if (File.Exists(p)) return p;
                foreach (var ext in textExtensions) if (File.Exists(p + ext)) return p + ext;
            }
            // like an Addressables simplified address: the bare asset name, anywhere under the folder
            var bare = key.Replace('\\', '/').TrimEnd('/');
            bare = bare.Substring(bare.LastIndexOf('/') + 1);
            return Index().TryGetValue(bare, out var found) ? found : null;
        }

        private static Dictionary<string, string> index;
        private static string indexedFolder;
        private static Dictionary<string, string> Index()
        {
            if (index != null && indexedFolder == Engine.AssetsFolder) return index;
            indexedFolder = Engine.AssetsFolder;
            index = new Dictionary<string, string>();
            if (!Directory.Exists(indexedFolder)) return index;
            foreach (var f in Directory.GetFiles(indexedFolder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (f.EndsWith(".meta")) continue;
                var n = Path.GetFileName(f);
                if (!index.ContainsKey(n)) index[n] = f;
                n = Path.GetFileNameWithoutExtension(f);
                if (!index.ContainsKey(n)) index[n] = f;
            }
            return index;
        }

        internal static string FindDirectory(string key)
        {
            if (string.IsNullOrEmpty(Engine.AssetsFolder)) return null;
            foreach (var c in Candidates(key ?? ""))
            {
                var p = Path.Combine(Engine.AssetsFolder, c);
                if (Directory.Exists(p)) return p;
            }
            return null;
        }

        internal static Object Load(string key, Type type)
        {
            if (key == null) return null;
            if (type == null) type = typeof(Object);
            if (cache.TryGetValue((key, type), out var cached) && cached != null) return cached;
            var asset = Make(key, type);
            if (asset != null) cache[(key, type)] = asset;
            return asset;
        }

        private static Object Make(string key, Type type)
        {
            var name = Path.GetFileNameWithoutExtension(key.Replace('\\', '/').TrimEnd('/'));
            var file = FindFile(key);
            if (file != null)
            {
                var ext = Path.GetExtension(file).ToLowerInvariant();
                if (type == typeof(TextAsset) || (type == typeof(Object) && (ext == "" || textExtensions.Contains(ext))))
                    return new TextAsset(File.ReadAllBytes(file)) { name = name };
            }
            if (type == typeof(TextAsset)) return null;
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, true) { placeholder = true };
                go.AddComponent<RectTransform>();
                var layout = PrefabLayout.FindFile(name);
                if (layout != null) PrefabLayout.Build(go, layout);
                if (type == typeof(Object) || type == typeof(GameObject)) return go;
                return type.IsAbstract || type.IsInterface ? null : go.GetComponent(type);
            }
            if (type == typeof(Sprite))
            {
                var tex = LoadTexture(file, name);
                return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            if (type == typeof(Texture2D) || type == typeof(Texture)) return LoadTexture(file, name);
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            // A missing ScriptableObject asset gives a fresh default instance named after the key,
            // where Unity gives null.
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) { var so = ScriptableObject.CreateInstance(type); so.name = name; return so; }
            // Any other concrete type with a parameterless constructor is created empty rather
            // than loaded from a file.
            if (type.IsAbstract || type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        private static Texture2D LoadTexture(string file, string name)
        {
            var tex = new Texture2D(100, 100) { name = name };
            if (file != null) tex.LoadImage(File.ReadAllBytes(file));
            return tex;
        }
    }
}
