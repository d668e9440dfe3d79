// Stands in for Unity's Addressables: keys are resolved like Resources (files under Engine.AssetsFolder or blank placeholders).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.AddressableAssets
{
    public class InvalidKeyException : Exception
    {
        public object Key { get; }
        public InvalidKeyException(object key, Type type) : base($"No asset found with key '{key}' of type {type?.Name}") { Key = key; }
    }

    public static class Addressables
    {
        public enum MergeMode { None = 0, UseFirst = 0, Union = 1, Intersection = 2 }

        private static readonly List<IResourceLocator> locators = new List<IResourceLocator> { new FolderLocator() };
        public static IEnumerable<IResourceLocator> ResourceLocators => locators;
        public static string RuntimePath => Application.streamingAssetsPath;

        private static Operation Done(object value, Exception e = null)
        {
            var op = new Operation();
            op.Finish(value, e);
            return op;
        }

        private static Operation Load(object key, Type type)
        {
            var asset = AssetStore.Load(key?.ToString(), type);
            return asset != null ? Done(asset) : Done(null, new InvalidKeyException(key, type));
        }

        /// <summary>
        /// Every operation below finishes before its handle is returned, so Completed handlers
        /// added later run at once, while Unity's Addressables usually complete on a later frame.
        /// </summary>
        public static AsyncOperationHandle<IResourceLocator> InitializeAsync() => new AsyncOperationHandle<IResourceLocator>(Done(locators[0]));
        public static AsyncOperationHandle<IResourceLocator> InitializeAsync(bool autoReleaseHandle) => InitializeAsync();
        /// <summary>
        /// Always reports no catalog updates, and UpdateCatalogs returns an empty list.
        /// </summary>
        public static AsyncOperationHandle<List<string>> CheckForCatalogUpdates(bool autoReleaseHandle = true)
            => new AsyncOperationHandle<List<string>>(Done(new List<string>()));
        public static AsyncOperationHandle<List<IResourceLocator>> UpdateCatalogs(IEnumerable<string> catalogs = null, bool autoReleaseHandle = true)
            => new AsyncOperationHandle<List<IResourceLocator>>(Done(new List<IResourceLocator>()));
        /// <summary>
        /// Download size is always 0, while Unity reports the bytes still to download for the key.
        /// </summary>
        public static AsyncOperationHandle<long> GetDownloadSizeAsync(object key) => new AsyncOperationHandle<long>(Done(0L));
        public static AsyncOperationHandle<long> GetDownloadSizeAsync(IEnumerable keys) => new AsyncOperationHandle<long>(Done(0L));
        public static AsyncOperationHandle DownloadDependenciesAsync(object key, bool autoReleaseHandle = false) => new AsyncOperationHandle(Done(null));
        public static AsyncOperationHandle DownloadDependenciesAsync(IEnumerable keys, MergeMode mode, bool autoReleaseHandle = false) => new AsyncOperationHandle(Done(null));

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key) => new AsyncOperationHandle<TObject>(Load(key, typeof(TObject)));
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback)
            => LoadAssetsAsync(key is IEnumerable e && !(key is string) ? e : new[] { key }, callback, MergeMode.Union);
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(IEnumerable keys, Action<TObject> callback, MergeMode mode)
        {
            var list = new List<TObject>();
            foreach (var key in keys)
                if (AssetStore.Load(key?.ToString(), typeof(TObject)) is TObject t)
                {
                    list.Add(t);
                    callback?.Invoke(t);
                }
            return new AsyncOperationHandle<IList<TObject>>(Done(list));
        }

        /// <summary>
        /// The trackHandle argument is ignored here.
        /// </summary>
        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null, bool instantiateInWorldSpace = false, bool trackHandle = true)
        {
            var prefab = AssetStore.Load(key?.ToString(), typeof(GameObject)) as GameObject;
            if (prefab == null) return new AsyncOperationHandle<GameObject>(Done(null, new InvalidKeyException(key, typeof(GameObject))));
            return new AsyncOperationHandle<GameObject>(Done(Track(Object.Instantiate(prefab, parent, instantiateInWorldSpace))));
        }
        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Vector3 position, Quaternion rotation, Transform parent = null, bool trackHandle = true)
        {
            var prefab = AssetStore.Load(key?.ToString(), typeof(GameObject)) as GameObject;
            if (prefab == null) return new AsyncOperationHandle<GameObject>(Done(null, new InvalidKeyException(key, typeof(GameObject))));
            return new AsyncOperationHandle<GameObject>(Done(Track(Object.Instantiate(prefab, position, rotation, parent))));
        }

        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode loadMode = LoadSceneMode.Single, bool activateOnLoad = true, int priority = 100)
        {
            var op = new Operation();
            op.run = () => op.Finish(new SceneInstance { scene = SceneManager.DoLoad(key?.ToString(), loadMode) });
            Engine.AtNextFrame(op.RunNow);
            return new AsyncOperationHandle<SceneInstance>(op);
        }
        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(SceneInstance scene, bool autoReleaseHandle = true)
        {
            var op = new Operation();
            var unload = SceneManager.UnloadSceneAsync(scene.Scene);
            unload.completed += _ => op.Finish(scene);
            return new AsyncOperationHandle<SceneInstance>(op);
        }

        // only instances made by InstantiateAsync are released, as in Unity
        private static readonly HashSet<GameObject> instances = new HashSet<GameObject>();
        private static GameObject Track(GameObject go) { instances.Add(go); return go; }
        public static bool ReleaseInstance(GameObject instance)
        {
            if (ReferenceEquals(instance, null) || !instances.Remove(instance)) return false;
            Object.Destroy(instance);
            return true;
        }
        public static bool ReleaseInstance(AsyncOperationHandle handle) => handle.Result is GameObject go && ReleaseInstance(go);
        /// <summary>
        /// Does nothing, while Unity lowers the asset's reference count.
        /// </summary>
        public static void Release<TObject>(TObject obj) { }
        /// <summary>
        /// Only marks the operation released so IsValid turns false; nothing is unloaded, unlike
        /// Unity.
        /// </summary>
        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) { if (handle.op != null) handle.op.released = true; }
        public static void Release(AsyncOperationHandle handle) { if (handle.op != null) handle.op.released = true; }
    }

    [Serializable]
    public class AssetReference
    {
        [SerializeField] private string m_AssetGUID = "";
        public AssetReference() { }
        public AssetReference(string guid) { m_AssetGUID = guid; }
        public string AssetGUID => m_AssetGUID;
        public object RuntimeKey => m_AssetGUID;
        public bool RuntimeKeyIsValid() => !string.IsNullOrEmpty(m_AssetGUID);
        public Object Asset { get; private set; }
        /// <summary>
        /// Asset is set straight away from the finished handle, while Unity sets it when the load
        /// completes.
        /// </summary>
        public AsyncOperationHandle<TObject> LoadAssetAsync<TObject>()
        {
            var h = Addressables.LoadAssetAsync<TObject>(m_AssetGUID);
            Asset = h.Result as Object;
            return h;
        }
        public AsyncOperationHandle<GameObject> InstantiateAsync(Transform parent = null, bool instantiateInWorldSpace = false)
            => Addressables.InstantiateAsync(m_AssetGUID, parent, instantiateInWorldSpace);
        public void ReleaseAsset() => Asset = null;
        public void ReleaseInstance(GameObject obj) => Addressables.ReleaseInstance(obj);
    }
}
