/*
 * Caches one parsed config table per config type. Get, GetDatas and GetDataList go through
 * ConfigDataList<T>.Instance, which loads on first use. Both LoadFromJsonFile overloads build a
 * ConfigDataList for the runtime type via reflection, parse the text and store it, returning the
 * cached table when the type is already present.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.Config
{
    public class ConfigManager:Singleton<ConfigManager>
    {
        private volatile Dictionary<System.Type, IConfigDataList> configManagerDic = new Dictionary<System.Type, IConfigDataList>();

        public T Get<T>(int typeId) where T:ConfigBase,new()
        {
            return ConfigDataList<T>.Instance.Get(typeId);
        }

        public Dictionary<int, T> GetDatas<T>() where T : ConfigBase, new()
        {
            return ConfigDataList<T>.Instance.Datas;
        }

        public List<T> GetDataList<T>() where T : ConfigBase, new()
        {
            return ConfigDataList<T>.Instance.DataList;
        }

        /// <summary>
        /// One static lock shared by both loaders, so two threads asking for the same type parse it
        /// once and receive the same table.
        /// </summary>
        private static readonly object locker = new object();
        public IConfigDataList LoadFromJsonFile(System.Type type, Asset.ResourceLoader resourceLoader)
        {
            lock (locker)
            {
                if (configManagerDic.ContainsKey(type))
                {
                    return configManagerDic[type];
                }
                Debug.Log("LoadFromJsonFile=" + type.Name);
                // MakeGenericType turns a runtime Type, e.g. typeof(ActivityConfig), into
                // ConfigDataList<ActivityConfig>; a type that breaks the ConfigBase or new()
                // constraint makes this throw.
                IConfigDataList configDatList = (IConfigDataList)System.Activator.CreateInstance(typeof(ConfigDataList<>).MakeGenericType(type));
                // Synchronous load; the asset name must equal the config class name.
                string content = resourceLoader.LoadAsset<TextAsset>(type.Name).text;
                configDatList.ParseJsonConfigData(content);
                if (!configManagerDic.ContainsKey(type))
                {
                    configManagerDic.Add(type, configDatList);
                }
                return configDatList;
            }
        }
        public IConfigDataList LoadFromJsonFile(System.Type type, string content)
        {
            lock (locker)
            {
                if (configManagerDic.ContainsKey(type))
                {
                    return configManagerDic[type];
                }
                IConfigDataList configDatList = (IConfigDataList)System.Activator.CreateInstance(typeof(ConfigDataList<>).MakeGenericType(type));
                configDatList.ParseJsonConfigData(content);
                if (!configManagerDic.ContainsKey(type))
                {
                    configManagerDic.Add(type, configDatList);
                }
                return configDatList;
            }
        }
        public bool HasLoadConfig(System.Type type)
        {
            return configManagerDic.ContainsKey(type);
        }
    }
}
