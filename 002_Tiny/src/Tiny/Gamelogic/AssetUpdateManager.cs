/*
 * Drives startup asset loading from the version check to the login state. Init picks the bundle
 * and config paths, attaches its handlers to AssetVersionManager and initializes it, so it must
 * run before UpdateAsset starts the download. When AssetVersionManager reports completion through
 * OnAssetComplete, the asset manager, object pool and preload manager are initialized and
 * AssetPreload queues the config loading tasks. Preload progress is stored in
 * CurrentLoadingProgress and SumProgress and dispatched as a signal. OnPreloadComplete detaches
 * those handlers, initializes the data managers, creates a persistent MainSceneInit object and
 * enters the Login state.
 */
using Tiny.AB;
using System;
using System.IO;
using Tiny;
using Tiny.Preload;
using Tiny.Scenes;
using Tiny.Utility;
using UnityEngine;
namespace Tiny.Gamelogic
{
    public class AssetUpdateManager : Singleton<AssetUpdateManager>
    {
        public bool AssetUpdate { get; private set; }
        public bool AssetPreloaded { get; private set; }
        public int CurrentLoadingProgress { get; private  set; }
        public int SumProgress { get; private set; }

        public void Init(AppRunMode runMode,
            AssetServerAddress assetAddress,
            long packAssetVersion,
            bool assetUpdate)
        {
            string testLocalAssetBundlePath = AssetPath.ABPath;
            string testConfigPath = "";
            // In PlatformTest mode both paths are taken from two levels above
            // Application.dataPath: for a dataPath of X/Proj/Assets the bundle path becomes
            // X/Resource/Assets/AssetBundleEncypt/. In other modes the config path stays empty.
            if (runMode == AppRunMode.PlatformTest)
            {
                testLocalAssetBundlePath = Directory.GetParent(Directory.GetParent(Application.dataPath).FullName)+ "/Resource/Assets/AssetBundleEncypt/";
                testConfigPath = Directory.GetParent(Directory.GetParent(Application.dataPath).FullName) + "/Resource/Assets/GameAssets/Config/";
            }
            // The handlers are assigned before AssetVersionManager.Init runs, so any event raised
            // during initialization already reaches this manager.
            AssetVersionManager.Instance.OnUnZipStart = OnUnZipStart;
            AssetVersionManager.Instance.OnUningZip = OnUningZip;
            AssetVersionManager.Instance.OnLanguageAssetDownLoadStart = OnLanguageAssetDownLoadStart;

            AssetVersionManager.Instance.OnNetRequesting = OnNetRequesting;
            AssetVersionManager.Instance.OnAssetComplete = OnAssetComplete;
            AssetVersionManager.Instance.OnAssetVersionCheckError = OnAssetVersionCheckError;
            AssetVersionManager.Instance.OnAssetVersionCheckComplete = OnAssetVersionCheckComplete;
            AssetVersionManager.Instance.OnAssetUpdating = OnAssetUpdating;
            AssetVersionManager.Instance.OnAssetUpdateError = OnAssetUpdateError;
            AssetVersionManager.Instance.Init(assetAddress, packAssetVersion, new string[] { "language/" }, assetUpdate,
                testLocalAssetBundlePath, testConfigPath);
        }
        public void UpdateAsset()
        {
            AssetVersionManager.Instance.DownloadAsset();
        }

        public void OnUnZipStart()
        {

        }

        void OnUningZip(int index,int count ,string name)
        {
            
        }

        void OnLanguageAssetDownLoadStart()
        {
            
        }

        void OnAssetVersionCheckError(string msg)
        {
          
        }

        void OnAssetVersionCheckComplete(int count,float size)
        {
            
        }

        void OnAssetUpdateError(string msg)
        {
            
        }

        void OnAssetUpdating(int currentLength,int contentLenght,float speed ,int downedLength,String name)
        {

        }
        void OnNetRequesting()
        {
            
        }
        /// <summary>
        /// The order matters: AssetManager is initialized with the bundle path first, because
        /// AssetPreload then queues AssetManager.InitConfig.
        /// </summary>
        void OnAssetComplete()
        {
            AssetManager.Instance.Init(AssetVersionManager.Instance.BundlePath, AssetPath.ManifestName, 32);
            Tiny.AssetPool.PoolManager.Init();
            PreloadManager.Instance.Init();
            AssetPreload(); 
        }

        //强制下载热更新
        public void ForceUpdateAsset()
        {
            GameSceneManager.Instance.LoadSceneAsync("HotUpdateScene");
        }

        public void ClearAsset()
        {
            // Pooled objects are cleared before every bundle is unloaded, so the pool gives up its
            // instances before their bundles go.
            Tiny.AssetPool.PoolManager.ClearPool();
            AssetManager.Instance.UnloadAllBundle();
        }

        public void AssetPreload()
        {
            // Resetting the flag and stopping any running preload lets a repeated call start again
            // from scratch. The handlers are reattached because OnPreloadComplete clears them.
            AssetPreloaded = false; 
            PreloadManager.Instance.Stop();
            PreloadManager.Instance.OnPreloadComplete = OnPreloadComplete;
            PreloadManager.Instance.OnPreloading = OnPreloading;
            var cfgLoader = new ConfigDataLoader();
            // Both tasks are queued before StartPreload runs. The loader's CheckLoaded task is
            // queued before StartLoad begins loading.
            PreloadManager.Instance.PreloadTask(AssetManager.Instance.InitConfig()); //config
            PreloadManager.Instance.PreloadTask(cfgLoader.CheckLoaded()); //config
            cfgLoader.StartLoad();
            PreloadManager.Instance.StartPreload();
        }

        private void OnPreloading(int process, int sumCount)
        {
            // The values are kept for polling and also sent on the AssetLoading signal, for
            // example 3 and 10 when three of ten tasks are done.
            CurrentLoadingProgress = process;
            SumProgress = sumCount;
            Debug.Log("---------------- " + process + " " + sumCount);
            SignalManager.Instance.AssetLoading.Dispatch(process, sumCount);
        }
        
        void OnPreloadComplete()
        {
            Debug.Log("AssetUpdateManager.OnPreloadComplete ");
            AssetPreloaded = true;
            // Clearing the handlers means no further progress or completion calls reach this
            // manager until AssetPreload attaches them again.
            PreloadManager.Instance.OnPreloadComplete = null;
            PreloadManager.Instance.OnPreloading = null;
            // These data managers are initialized only after every queued config task has
            // completed.
            TenantDataManager.Instance.InitData();
            HouseDataManager.Instance.InitData();
            HomeExpoDataManager.Instance.InitData();
            GameObject obj = new GameObject("InitUpdate");
            // DontDestroyOnLoad keeps the MainSceneInit holder alive through later scene loads.
            GameObject.DontDestroyOnLoad(obj);
            obj.AddComponent<MainSceneInit>();
            AdManager.Instance.Init();
            GameManager.Instance.Enter(GameState.Login);
        }

    }
}
