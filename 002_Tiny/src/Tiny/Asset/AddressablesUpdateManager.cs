/*
 * Checks the Addressables system for updated remote catalogs, collects the locator keys those
 * catalogs bring, measures how much content they still need, and downloads it on request. Status
 * text and progress values go out through the two static signals of AddressablesUpdateSignal.
 * Control passes from CheckForAddressableUpdate to the async catalog step, then to a size-check
 * coroutine, and then either straight to completeAction or, through netWorkTypeAction, to the
 * download coroutine. _updateKeys is the state these steps share, and it is rebuilt at the start
 * of every check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.signal.impl;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Tiny.Asset
{
    public class AddressablesUpdateManager : Singleton<AddressablesUpdateManager>
    {
        /// <summary>
        /// Receives a continuation that starts the download only when it is invoked. If this is
        /// null while there are bytes to fetch, neither the download nor completeAction ever runs.
        /// </summary>
        public System.Action<System.Action> netWorkTypeAction;
        /// <summary>
        /// Invoked when nothing needs downloading, or after a download ends, whether or not it
        /// succeeded.
        /// </summary>
        public System.Action completeAction;

        public void CheckForAddressableUpdate()
        {
            UpdateCatalogEvent();
        }

        /// <summary>
        /// Being async void, this returns to the caller at the first await, and the caller cannot
        /// observe its exceptions. Initialization is awaited first so that the catalog calls run
        /// against an initialized system.
        /// </summary>
        private async void UpdateCatalogEvent()
        {
            var op = Addressables.InitializeAsync();
            await op.Task;

            // Clearing here stops keys from an earlier check from being downloaded again.
            _updateKeys.Clear();

            AddressablesUpdateSignal.WordsSignal.Dispatch($"正在校对文件差异……");
            AddressablesUpdateSignal.ProgressSignal.Dispatch(0);
            // Passing false turns off auto-release, so Result can still be read below; the handle
            // is released by hand once the branch is done.
            var handle = Addressables.CheckForCatalogUpdates(false);
            await handle.Task;

            if (handle.Status == AsyncOperationStatus.Succeeded)
            {
                // 看是否有内容更新
                List<string> catalogs = handle.Result;
                var count = catalogs.Count;
                AddressablesUpdateSignal.WordsSignal.Dispatch($"差异文件数量{count}……");
                Debug.Log("Catalogs Count : " + count);
                if (catalogs != null && count > 0)
                {
                    foreach (var catalog in catalogs)
                    {
                        Debug.Log("Catalog " + catalog);
                    }

                    Debug.Log("DownLoad catalog Start");
                    AddressablesUpdateSignal.WordsSignal.Dispatch($"开始更新校对文件……");
                    var updateHandle = Addressables.UpdateCatalogs(catalogs, false);
                    // This sends only the value at start; no further progress is reported while
                    // the catalog update is awaited.
                    AddressablesUpdateSignal.ProgressSignal.Dispatch(updateHandle.PercentComplete);
                    await updateHandle.Task;
                    // Keys from every updated locator are merged into one list that the size check
                    // and the download both use.
                    foreach (var ps in updateHandle.Result)
                    {
                        _updateKeys.AddRange(ps.Keys.ToArray());
                    }

                    Debug.Log("download catalog finish " + updateHandle.Status.ToString());
                    Addressables.Release(updateHandle);
                    AddressablesUpdateSignal.WordsSignal.Dispatch($"校对文件更新完毕");
                }
                else
                {
                    Debug.Log("Dont Need Update catalogs");
                    AddressablesUpdateSignal.WordsSignal.Dispatch($"校对完成，客户端已经是最新资源，无需更新");
                    AddressablesUpdateSignal.ProgressSignal.Dispatch(1);
                }
            }

            Addressables.Release(handle);

            // If the check failed or found no updates, _updateKeys is still empty at this point.
            AppController.Instance.StartCoroutine(DownLoadAssetSize());
        }

        IEnumerator DownLoadAssetSize()
        {
            // The size is computed over the merged keys only, so content from catalogs that were
            // not updated is not counted.
            var downloadSize = Addressables.GetDownloadSizeAsync(_updateKeys);
            yield return downloadSize;

            Debug.Log("Start Download Size : " + downloadSize.Result);
            if (downloadSize.Result > 0)
            {
                // The download is deferred: it starts only when the receiver calls the passed
                // lambda.
                netWorkTypeAction?.Invoke(() =>
                {
                    // 点击下载按钮
                    AppController.Instance.StartCoroutine(DownLoadAsset());
                });
            }
            else
            {
                completeAction?.Invoke();
            }

            Addressables.Release(downloadSize);
        }

        IEnumerator DownLoadAsset()
        {
            AddressablesUpdateSignal.WordsSignal.Dispatch($"开始更新资源文件……");
            // Union mode selects locations that match any of the keys. Auto-release is off so
            // Status and OperationException can be read after the loop; the handle is released
            // below.
            var download = Addressables.DownloadDependenciesAsync(_updateKeys, Addressables.MergeMode.Union, false);
            AddressablesUpdateSignal.ProgressSignal.Dispatch(download.PercentComplete);
            // Polls once per frame and sends the current fraction, so listeners see progress rise
            // from 0 to 1.
            while (!download.IsDone)
            {
                float progress = download.PercentComplete;
                Debug.Log($"-----------------------download pregress: {progress}");
                AddressablesUpdateSignal.ProgressSignal.Dispatch(download.PercentComplete);
                yield return null;
            }

            // A failure is only logged; completeAction still runs afterwards.
            if (download.Status == AsyncOperationStatus.Succeeded)
                AddressablesUpdateSignal.WordsSignal.Dispatch($"资源更新完毕");
            else
                Debug.LogError("download dependencies failed " + download.OperationException);
            Addressables.Release(download);
            completeAction?.Invoke();
        }

        /// <summary>
        /// Stored as object items because locator Keys may hold keys of any type.
        /// </summary>
        private ArrayList _updateKeys = new ArrayList();
    }

    /// <summary>
    /// Static signals, so any listener can follow status and progress without a reference to the
    /// manager.
    /// </summary>
    public class AddressablesUpdateSignal
    {
        public static Signal<string> WordsSignal = new Signal<string>();
        public static Signal<float> ProgressSignal = new Signal<float>();
    }
}
