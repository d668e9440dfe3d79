/*
 * Preloads every config table asynchronously and tracks progress. Start walks the ConfigBase
 * subclasses from Tools.GetChildTypes, awaits the text asset named after each type unless
 * ConfigManager already holds it, and parses it through ConfigManager. It then disposes the shared
 * ResourceLoader and resets the counters. LoadConfig(Type) is the synchronous path that
 * ConfigDataList<T>.Instance uses for a table Start has not reached.
 */
using Tiny.Gamelogic;
using System;
using System.Reflection;
using Tiny.Asset;
using UnityEngine;
using System.IO.Compression;

namespace Tiny.Config
{
    public class ConfigDataLoader : Singleton<ConfigDataLoader>
    {
        private int curNum = 0;
        private int maxNum = 0;
        public volatile ResourceLoader resourceLoader = new ResourceLoader();
        /// <summary>
        /// Declared async void, so callers cannot await it; IsLoadEnd reports progress instead.
        /// </summary>
        public async void Start()
        { 
            Type[] configBaseType = Tools.GetChildTypes(typeof(ConfigBase));
            maxNum = configBaseType.Length;
            foreach (Type configType in configBaseType)
            {
                if (!Singleton<ConfigManager>.Instance.HasLoadConfig(configType))
                {
                    var handle =resourceLoader.LoadAssetAsync<TextAsset>(configType.Name);
                    await handle;
                    Debug.Log("配置表加载进度=》" + curNum + "/" + maxNum + $" configName={configType.Name}");
                    LoadConfig(configType,handle.Result.text);
                }
                // Also counted for tables that were already loaded, so curNum reaches maxNum once
                // every type has been visited; the log above prints the count before this
                // increment, e.g. "0/N" first.
                curNum++;
            }
            Debug.Log("配置表加载完毕！" + curNum + "/" + maxNum);
            Dispose();
        }

        public IConfigDataList LoadConfig(Type type)
        {
            return Singleton<ConfigManager>.Instance.LoadFromJsonFile(type, resourceLoader);
        }
        
        public IConfigDataList LoadConfig(Type type,string content)
        {
            return Singleton<ConfigManager>.Instance.LoadFromJsonFile(type, content);
        }
        
        /// <summary>
        /// Also true before Start runs and after Dispose, since both counters are then 0.
        /// </summary>
        public bool IsLoadEnd()
        {
            if (curNum >= maxNum)
            {
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            resourceLoader.Dispose();
            curNum = 0;
            maxNum = 0;
        }

        /// <summary>
        /// Sets each public static field of ClipHash to the Animator hash of its own name, except
        /// FoodWalk, hashed from "Walk", and GoodsLaunch, hashed from "Take 001".
        /// </summary>
        private void LoadAnimator()
        {
            FieldInfo[] fieldArray = typeof(ClipHash).GetFields(BindingFlags.Public | BindingFlags.Static);
            for (int i = 0; i < fieldArray.Length; i++)
            {
                if (fieldArray[i].Name.Equals("FoodWalk"))
                {
                    fieldArray[i].SetValue(null, Animator.StringToHash("Walk"));
                }
                else if (fieldArray[i].Name.Equals("GoodsLaunch"))
                {
                    fieldArray[i].SetValue(null, Animator.StringToHash("Take 001"));
                }
                else
                {
                    fieldArray[i].SetValue(null, Animator.StringToHash(fieldArray[i].Name));
                }
            }
        }
    }
}
