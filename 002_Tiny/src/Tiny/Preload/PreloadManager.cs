/*
 * Collects assets and coroutine tasks to preload, runs them as one coroutine and reports progress
 * through callbacks. Asset ids can be registered ahead of time under a step number or a key and
 * copied into the pending set later, or added directly with PreloadAsset; tasks come from
 * PreloadTask. StartPreload fixes the total, then runs every task before any asset, loading assets
 * synchronously but yielding a frame once 45 ms have passed. A second coroutine raises
 * OnPreloading whenever progress grows, and on completion the pending set and counters are cleared
 * before OnPreloadComplete fires.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using Tiny.AB;

namespace Tiny.Preload
{
    public class PreloadManager : Singleton<PreloadManager>
    {
        private AssetManager m_am = AssetManager.Instance;
        private readonly Stopwatch m_sw = new Stopwatch();
        /// <summary>
        /// Step number mapped to asset ids and counts; filled by InitStepPreload and read by
        /// PreloadAssetStep.
        /// </summary>
        private readonly Dictionary<int, Dictionary<long, int>> m_stepPreloads = new Dictionary<int, Dictionary<long, int>>();
        /// <summary>
        /// Key mapped to asset ids and counts; filled by InitKeyPreload and read by
        /// PreloadAssetKey.
        /// </summary>
        private readonly Dictionary<long, Dictionary<long, int>> m_keyPreloads = new Dictionary<long, Dictionary<long, int>>();
        /// <summary>
        /// Pending asset ids and their counts for the next StartPreload; each id appears once.
        /// </summary>
        private readonly Dictionary<long, int> m_preloadAssets = new Dictionary<long, int>();
        private List<IEnumerator> m_preloadTasks = new List<IEnumerator>();
        private bool m_stop = false;
        /// <summary>
        /// Static: once it is set, later Init calls do nothing.
        /// </summary>
        public static bool IsInit { get; private set; }
        public bool Preloading { get; private set; }
        public bool IsDone { get; private set; }
        public Action OnPreloadComplete;
        public Action OnPreloadStart;
        public Action<int, int> OnPreloading;
        /// <summary>
        /// Total work units for the current run, fixed by StartPreload.
        /// </summary>
        private int m_preloadSumCount = 0;
        /// <summary>
        /// Units finished so far; grows by one per task and per asset, and by AddPreloadingCount.
        /// </summary>
        private int m_preloadProcess = 0;
        /// <summary>
        /// Last progress value that CheckProcess reported.
        /// </summary>
        private int m_preloadProcessLast = 0;

        /// <summary>
        /// Per-frame time budget, in milliseconds, for the synchronous asset reads in LoadAsset.
        /// </summary>
        private const int m_nextFrameInteral = 45;

        //在计算总数的时候，有时不能全部统计，以此变量累加进去
        private int m_preloadCount = 0;

        private Coroutine.Task m_task;
        /// <summary>
        /// Leaves the manager idle with IsDone true and clears every registration and pending item.
        /// </summary>
        public void Init()
        {
            if (!IsInit)
            {
                IsDone = true;
                IsInit = true;
                m_task = null;
                m_keyPreloads.Clear();
                m_stepPreloads.Clear();
                ClearAllPreload();
            }
        }

        private Dictionary<long, int> GetKeyPreload(long key)
        {
            Dictionary<long, int> keyPreload;
            m_keyPreloads.TryGetValue(key, out keyPreload);
            return keyPreload;
        }

        public void InitKeyPreload(long key, long assetId, int count)
        {
            var keyPreload = GetKeyPreload(key);
            if (keyPreload == null)
            {
                keyPreload = new Dictionary<long, int>();
                m_keyPreloads.Add(key, keyPreload);
            }
            // A repeated assetId under the same key replaces its earlier count.
            keyPreload[assetId] = count;
        }

        /// <summary>
        /// 根据进度ID和资源id预加载资源
        /// </summary>
        public void InitStepPreload(int step, long id, int count)
        {
            Dictionary<long, int> ids;
            if (!m_stepPreloads.TryGetValue(step, out ids))
            {
                ids = new Dictionary<long, int>();
                m_stepPreloads.Add(step, ids);
            }
            // Unlike InitKeyPreload, a repeated id keeps the count that was registered first.
            if (!ids.ContainsKey(id))
            {
                ids.Add(id, count);
            }
        }

        /// <summary>
        /// 注意：此接口只会被PreloadManager内部调用，不公开出来
        /// 如果加载其它场景的资源，请调用：PreloadAsset(long assetId)
        /// </summary>
        private void PreloadAssetStep(int step)
        {
            Dictionary<long, int> assetIds;
            // Every id in the step goes through PreloadAsset, so ids that are already pending keep
            // their earlier count.
            if (m_stepPreloads.TryGetValue(step, out assetIds))
            {
                foreach (var item in assetIds)
                {
                    PreloadAsset(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// 加载key所有相关的预加载资源
        /// </summary>
        public void PreloadAssetKey(long key)
        {
            var keyPreload = GetKeyPreload(key);
            if (keyPreload != null)
            {
                foreach (var item in keyPreload)
                {
                    PreloadAsset(item.Key, item.Value);
                }
            }
        }

        public void PreloadAsset(long id, int count)
        {
            // An id that is already pending keeps its first count, and the call is ignored.
            if (!m_preloadAssets.ContainsKey(id))
            {
                m_preloadAssets.Add(id, count);
            }
        }

        public void PreloadTask(IEnumerator task)
        {
            // The same enumerator instance is added only once.
            if (!m_preloadTasks.Contains(task))
            {
                m_preloadTasks.Add(task);
            }
        }

        /// <summary>
        /// 每个场景切换结束的时候，需要调用该接口清理退场预加载项，否则会产生垃圾数据
        /// </summary>
        public void ClearAllPreload()
        {
            m_preloadAssets.Clear();
            m_preloadTasks.Clear();
            m_preloadProcess = 0;
            m_preloadSumCount = 0;
            m_preloadCount = 0;
        }

        /// <summary>
        /// Adds work units that are neither tasks nor assets to the total that StartPreload
        /// computes. Example: 10 assets, 2 tasks and AddPreloadCount(3) give a total of 15, and
        /// progress reaches 15 only if callers also report those 3 units through
        /// AddPreloadingCount.
        /// </summary>
        public void AddPreloadCount(int count)
        {
            m_preloadCount += count;
        }

        public void AddPreloadingCount(int count)
        {
            m_preloadProcess += count;
        }

        /// <param name="gameObjectCallback"> 加载的是预设体时的回调，所有预制体加载回来都会由此接口返回
        ///                                   由外部决定进行什么处理
        /// </param>
        public void StartPreload(Action<long, int> gameObjectCallback = null)
        {
            // Only one run at a time: a call made while running logs an error and changes nothing.
            if (Preloading)
            {
                Debug.LogError("PreloadManager [StartPreload] 已有其它预加载任务正在执行，请等待执行完毕后再执行本次加载任务。");
                return;
            }

            Preloading = true;
            m_stop = false;
            m_preloadProcess = 0;
            m_preloadProcessLast = 0;
            // The total is fixed here; registrations made later do not change it.
            m_preloadSumCount = m_preloadAssets.Count + m_preloadTasks.Count + m_preloadCount;

            // Starts two coroutines: the loader, kept in m_task so that Stop can halt it, and the
            // progress watcher, which ends by itself once IsDone is true.
            m_task = new Coroutine.Task("PreloadManager.StartPreload", Preloade(gameObjectCallback), true);
            var t = new Coroutine.Task("PreloadManager.StartPreload.CheckProcess", CheckProcess(), true);
        }

        public void Stop()
        {
            // Also called by Preloade itself once loading finishes, which clears the pending work
            // for the next run.
            IsDone = true;
            m_stop = true;
            Preloading = false;
            if (m_task != null)
            {
                m_task.Stop();
                m_task = null;
            }
            ClearAllPreload();
        }

        private void PreloadStartHandler()
        {
            Debug.Log("PreloadManager.PreloadStartHandler process" + m_preloadProcess.ToString() + " sumCount " + m_preloadSumCount.ToString());
            // IsDone becomes false here, which keeps CheckProcess reporting until the run ends.
            IsDone = false;
            if (OnPreloadStart != null)
            {
                OnPreloadStart();
            }
        }

        private void PreloadingHandler()
        {
            Debug.Log("PreloadManager.PreloadingHandler process " + m_preloadProcess.ToString() + " sumCount " + m_preloadSumCount.ToString());
            if (OnPreloading != null)
            {
                OnPreloading(m_preloadProcess, m_preloadSumCount);
            }
        }

        private void PreloadCompleteHandler()
        {
            Debug.Log("PreloadManager.PreloadCompleteHandler process " + m_preloadProcess.ToString() + " sumCount " + m_preloadSumCount.ToString());
            IsDone = true;
            Preloading = false;
            if (OnPreloadComplete != null)
            {
                OnPreloadComplete();
            }
        }

        /// <summary>
        /// Order matters: tasks run before assets, and Stop clears the pending sets and counters
        /// before OnPreloadComplete fires, so the completion log shows zero progress and zero
        /// total.
        /// </summary>
        private IEnumerator Preloade(Action<long, int> gameObjectCallback)
        {
            PreloadStartHandler();
            yield return LoadTask();
            yield return LoadAsset(gameObjectCallback);
            Stop();
            PreloadCompleteHandler();
        }

        private IEnumerator LoadTask()
        {
            foreach (var task in m_preloadTasks)
            {
                if (m_stop)
                {
                    break;
                }

                yield return task;
                AddPreloadingCount(1);
            }
        }

        /// <summary>
        /// Each asset is read synchronously, and after each one the stopwatch decides whether to
        /// yield a frame. Example: at 20 ms per asset, the third asset brings the time to 60 ms,
        /// which is at least 45, so the loader yields after every three assets.
        /// </summary>
        private IEnumerator LoadAsset(Action<long, int> gameObjceCallback)
        {
            m_sw.Restart();
            var it = m_preloadAssets.GetEnumerator();
            while (it.MoveNext())
            {
                if (m_stop)
                {
                    break;
                }

                var cur = it.Current;
                var id = cur.Key;
                var count = cur.Value;
                var data = m_am.GetAssetConfigData(id);
                data.ReadData<UnityEngine.Object>();
                // Only GameObject assets go to the callback, together with their registered count;
                // other asset types are only read.
                if (data.Asset is GameObject)
                {
                    if (gameObjceCallback != null)
                    {
                        gameObjceCallback(id, count);
                    }
                }
                AddPreloadingCount(1);
                if (m_sw.ElapsedMilliseconds >= m_nextFrameInteral)
                {
                    m_sw.Restart();
                    yield return 0;
                }
            }
        }

        /// <summary>
        /// Raises OnPreloading at most once per frame and only when progress has grown, passing the
        /// current progress and total; the loop ends when IsDone becomes true.
        /// </summary>
        private IEnumerator CheckProcess()
        {
            while (!IsDone)
            {
                if (m_preloadProcessLast < m_preloadProcess)
                {
                    m_preloadProcessLast = m_preloadProcess;
                    PreloadingHandler();
                }
                yield return 0;
            }
        }
    }
}
