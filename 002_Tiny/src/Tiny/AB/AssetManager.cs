/*
 * Maps CRC32 ids of lowercased bundle and asset names to config records, read from two
 * '#'-separated tables stored either as files under the bundle path or inside a bundle named
 * "bundleconfig". Init must run before InitConfig, because each BundleConfigData built during
 * parsing takes the path and Offset current at that moment. InitConfig parses in a fixed order:
 * all bundle records first, then their dependency links, then assets bound to bundles. Load
 * methods look records up by id and ask them to read their data. Unload methods ask records to
 * remove data, then call Resources.UnloadUnusedAssets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.GZip;
using System;
namespace Tiny.AB
{
    /// <summary>
    /// 读取bundle和资源的配置数据，通过名称的crc校验值加载和卸载bundle与资源
    /// </summary>
    public class AssetManager : Singleton<AssetManager>
    {
        /// <summary>
        /// Changing Offset after InitConfig leaves records that were already built with the old
        /// value.
        /// </summary>
        public ulong Offset { get; private set; } = 32;//如果想自定义偏移量可以重新设置
       
        /// <summary>
        /// File names are appended directly to this path, so it has to end with a directory
        /// separator for the table files to be found.
        /// </summary>
        private string m_bundlePath = "";//AB的本地存放地址
        public string BundlePath
        {
            get
            {
                return m_bundlePath;
            }
        }
        /// <summary>
        /// Keyed by the id in the first '#' field; a later line with the same id replaces the
        /// earlier record.
        /// </summary>
        Dictionary<long, BundleConfigData> m_bundleDatas = new Dictionary<long, BundleConfigData>();//Bundle数据
        /// <summary>
        /// Unlike bundles, a duplicate asset id keeps the first record parsed.
        /// </summary>
        Dictionary<long, AssetConfigData> m_assetDatas = new Dictionary<long, AssetConfigData>();//资源数据
        #region (一)公用方法(0)初始每个bundle的ID对应的数据
        /// <summary>
        /// 初始化本地存放路径和读取偏移量
        /// </summary>
        /// <param name="abPath">本地存放绝对路径</param>
        /// <param name="mainfestName">mainfest名称包括扩展名（例如win/win）</param>
        public void Init(string abPath,
            string mainfestName,
            ulong readOffset)
        {
            // mainfestName is accepted but not used here.
            m_bundlePath = abPath;
            Offset = readOffset;
        }

        /// <summary>
        /// 获取bundle或者资源名的crc编码
        /// </summary>
        /// <param name="name">bundle或者资源名，包括扩展名</param>
        /// <returns></returns>
        public long GetCrc32(string name)
        {
            // Lowercasing makes ids case-insensitive, so "UI/Main.prefab" and "ui/main.prefab"
            // hash to the same id; the extension is part of the hashed text.
            name = name.ToLowerInvariant();
            byte[] bytes = Encoding.Default.GetBytes(name);
            Crc32 checksum = new Crc32();
            checksum.Update(bytes);
            // The checksum is a 32-bit value held in a long, so ids range from 0 to 4294967295 and
            // never collide with the -1 that ParseAsset uses for "no bundle".
            return checksum.Value;
        }

        /// <summary>
        /// 根据其名称的crc校验码获取对于的bundle和asset的后数数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BundleConfigData GetBundleConfigData(long id)
        {
            BundleConfigData bundle;
            // TryGetValue leaves bundle null on a miss; the method then logs and returns null.
            m_bundleDatas.TryGetValue(id, out bundle);

            if (bundle == null)
            {
                Debug.Log("AssetManager [GetBundleConfigData] bundle id " + id + " 没有打这个bundle");
            }

            return bundle;
        }
        public AssetConfigData GetAssetConfigData(long id)
        {
            AssetConfigData assetData;

            m_assetDatas.TryGetValue(id, out assetData);

            if (assetData == null)
            {
                Debug.Log("AssetManager [GetAssetConfigData] asset id " + id + " assetbundel 内没有这个资源");
            }

            return assetData;
        }

        /// <summary>
        /// 文本文件解析bundle数据
        /// </summary>
        /// <param name="line"></param>
        void ParseBundle(string line)
        {
            if (line.Length > 0)
            {
                // Line layout is id#name#flag with an optional fourth field of comma-separated
                // dependency ids, e.g. "123#ui.ab#1#45,67" gives bundle 123 named ui.ab, dropped
                // on scene change, depending on 45 and 67.
                string[] info = line.Split('#');
                long bundleId = long.Parse(info[0]);
                string bundleName = info[1].Trim();
                // Only the exact text "1" marks the bundle for unloading in UnloadDeletedBundle.
                bool isDelOnSceneChanged = (info[2] == "1") ? true : false;
                BundleConfigData bundle = new BundleConfigData(bundleId, m_bundlePath, bundleName, isDelOnSceneChanged, Offset);
                m_bundleDatas[bundleId] = bundle;
            }
        }

        /// <summary>
        /// 解析依赖关系
        /// </summary>
        /// <param name="line"></param>
        void ParseDepBundle(string line)
        {
            if (line.Length > 0)
            {
                string[] info = line.Split('#');
                long bundleId = long.Parse(info[0]);
                BundleConfigData bundle = GetBundleConfigData(bundleId);
                // Runs as a second pass so every dependency id can resolve to a record already
                // created by ParseBundle.
                if (info.Length > 3)
                {
                    string[] depIds = info[3].Split(',');

                    foreach (var item in depIds)
                    {
                        long depId = long.Parse(item);
                        BundleConfigData depBundle = GetBundleConfigData(depId);
                        bundle.Adddependencies(depBundle);
                    }
                }
            }
        }
        /// <summary>
        /// 解析资源对应的bundle信息
        /// </summary>
        /// <param name="line"></param>
        void ParseAsset(string line)
        {
            if (line.Length > 0)
            {
                string[] info = line.Split('#');
                long assetId = long.Parse(info[0]);
                string assetName = info[1];
                // A single id binds the asset directly; several ids are per-language variants, and
                // the one equal to the current language's bundle CRC is chosen, e.g.
                // "9#a.png#11,22" with language CRC 22 binds bundle 22.
                string[] BundleCrcs = info[2].Split(',');
                // If no variant matches the language, -1 remains, lookup logs and returns null,
                // and the asset record is created with a null bundle.
                long bundleId = -1;
                if (BundleCrcs.Length == 1)
                {
                    bundleId = long.Parse(info[2]);
                }
                else
                {
                    long chooseCrc = LanguageData.GetLanguageBundleCRC(LanguageManager.Instance.CurrentLanguage);
                    foreach (var item in BundleCrcs)
                    {
                        long newId = long.Parse(item);
                        if (newId == chooseCrc)
                        {
                            bundleId = newId;
                            break;
                        }
                    }
                }
                BundleConfigData bundle = GetBundleConfigData(bundleId);
                AssetConfigData asset = new AssetConfigData(assetId, assetName, bundle);
                if (!m_assetDatas.ContainsKey(assetId))
                {
                    m_assetDatas.Add(assetId, asset);
                }
            }
        }

        public IEnumerator InitConfig()
        {

            // File branch: the bundle table is read twice because dependency links need every
            // bundle record to exist first.
            string bundleConfigData = m_bundlePath + "BundleConfigData.txt";
            if (File.Exists(bundleConfigData))
            {
                string assetConfigData = m_bundlePath + "AssetConfigData.txt";
                StreamReader sr = File.OpenText(bundleConfigData);
                //initialize bundle
                string line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    ParseBundle(line);
                }
                sr.Close();

                sr = File.OpenText(bundleConfigData);
                //bundle dependence
                line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    ParseDepBundle(line);
                }
                sr.Close();

                // The asset table is opened only after both bundle passes, since ParseAsset looks
                // up bundle records.
                sr = File.OpenText(assetConfigData);
                line = "";
                //assets bundle
                while ((line = sr.ReadLine()) != null)
                {
                    ParseAsset(line);
                }

                sr.Close();
            }
            else
            {
                // Fallback branch: the tables come from a bundle whose id is the CRC of
                // "bundleconfig"; this record is local and is not stored in m_bundleDatas.
                string name = "bundleconfig";
                BundleConfigData bcdata = new BundleConfigData(GetCrc32(name), m_bundlePath, name, false, Offset);
                bcdata.ReadData();
                AssetBundle ab = bcdata.Bundle;
                TextAsset bundlet = LoadAsset<TextAsset>(ab, "BundleConfigData");
                string[] datas = bundlet.text.Split('\n');
                foreach (string item in datas)
                {
                    ParseBundle(item);
                }

                // Second pass over the same lines for dependencies, mirroring the file branch.
                foreach (string item in datas)
                {
                    if (item.Length > 0)
                    {
                        ParseDepBundle(item);
                    }
                }
                Debug.Log("AssetManager [InitConfig] BundleConfigData complete");
                //解析完成上一个表后再解析下一个表
                yield return new WaitForEndOfFrame();
                //解析完成bundle数据后再解析asset数据
                bundlet = LoadAsset<TextAsset>(ab, "AssetConfigData");
                // Assets are parsed one frame after the bundle table, once every bundle record and
                // link exists.
                datas = bundlet.text.Split('\n');
                foreach (string item in datas)
                {
                    ParseAsset(item);
                }
                // Unloading with false releases the config bundle but keeps the TextAssets already
                // loaded from it.
                ab.Unload(false);
            }
            Debug.Log("AssetManager [InitConfig] AssetConfigData complete");
        }

        private T LoadAsset<T>(AssetBundle ab, string assetName) where T : UnityEngine.Object
        {
            // Returns null when the bundle itself failed to load.
            T ret = default(T);
            if (ab != null)
            {
                ret = ab.LoadAsset<T>(assetName);
            }
            return ret;
        }
        #endregion

        #region （二）公开方法

        #region (0)从缓存加载bundle和asset

        /// <summary>
        /// 通过id获取bundle信息并加载bundle
        /// </summary>
        /// <param name="id">bundle名称的crc校验值</param>
        /// <returns></returns>
        public AssetBundle LoadBundleFromCache(long id)
        {
            BundleConfigData data = GetBundleConfigData(id);
            if (data == null)
            {
                return null;
            }

            // For an unknown id the lookup has already logged and null is returned before any
            // read.
            data.ReadData();
            return data.Bundle;
        }
        public T LoadAssetFromCache<T>(long id) where T : UnityEngine.Object
        {
            AssetConfigData asset = GetAssetConfigData(id);
            if (asset == null)
            {
                return null;
            }
            asset.ReadData<T>();
            // The cast throws InvalidCastException if the stored asset is not a T.
            return (T)asset.Asset;
        }

        /// <summary>
        /// 获取bundle名称对应的crc校验值，然后去缓存查找
        /// </summary>
        /// <param name="name">加载时输入名称需要带扩展名</param>
        /// <returns></returns>
        public AssetBundle LoadBundleFromCache(string name)
        {
            // The name must include its extension, because the id is hashed over the full string.
            long id = GetCrc32(name);
            return LoadBundleFromCache(id);
        }

        /// <summary>
        /// 获取asset名称对应的crc校验值，然后加载对应asset
        /// </summary>
        /// <param name="assetName">加载时名称需要带扩展名</param>
        /// <returns></returns>
        public T LoadAssetFromCache<T>(string assetName) where T : UnityEngine.Object
        {
            long id = GetCrc32(assetName);
            return LoadAssetFromCache<T>(id);
        }

        #endregion

        #region (二)disposal bundle and asset  通过bundle名称或者bundle的校验值去卸载

        /// <summary>
        /// 卸载传入的bundle
        /// </summary>
        /// <param name="id"></param>
        public void UnloadBundle(long id)
        {
            BundleConfigData bundle = GetBundleConfigData(id);

            if (bundle != null)
            {
                bundle.RemoveData();
            }
        }
        public void UnloadBundle(string bundleName)
        {
            long id = GetCrc32(bundleName);
            UnloadBundle(id);
        }

        /// <summary>
        /// 卸载场景内临时的bundle和asset
        /// </summary>
        /// <returns></returns>
        public void UnloadDeletedBundle()
        {
            // Records stay in the dictionary after RemoveData, so flagged bundles can be loaded
            // again by id.
            foreach (KeyValuePair<long, BundleConfigData> item in m_bundleDatas)
            {
                BundleConfigData bundle = item.Value;
                if (bundle.DelOnSceneChanged)
                {
                    bundle.RemoveData();
                }
            }

            UnloadUnusedAssets();
        }
        /// <summary>
        /// 卸载全部bundle和asset
        /// </summary>
        public void UnloadAllBundle()
        {
            foreach (KeyValuePair<long, BundleConfigData> item in m_bundleDatas)
            {
                item.Value.RemoveData();
            }
            // After both maps are cleared, every lookup returns null until InitConfig runs again.
            m_bundleDatas.Clear();
            m_assetDatas.Clear();
            UnloadUnusedAssets();
        }

        /// <summary>
        /// 释放补AssetBundle.UnLoad(false)掉的unused function
        /// </summary>
        public void UnloadUnusedAssets()
        {
            // Unity frees unused assets asynchronously; the returned operation is not awaited
            // here.
            Resources.UnloadUnusedAssets();
        }
        #endregion
        #endregion
    }
}
