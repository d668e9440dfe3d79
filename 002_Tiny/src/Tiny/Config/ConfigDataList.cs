/*
 * Holds every row of one config type T, both keyed by TypeId and in file order. The static
 * Instance loads the table on first access through ConfigDataLoader and ConfigManager, which parse
 * the JSON into a new list and cache it per type.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.Config
{
    public class ConfigDataList<T> : IConfigDataList where T : ConfigBase, new()
    {
        private readonly Dictionary<int, T> m_datas = new Dictionary<int, T>();
        private List<T> dataList = new List<T>();

        /// <summary>
        /// Static per closed generic type, so each T gets its own cached table.
        /// </summary>
        private static ConfigDataList<T> m_instance;

        public static ConfigDataList<T> Instance
        {
            get
            {
                if (m_instance == null) m_instance = Singleton<ConfigDataLoader>.Instance.LoadConfig(typeof(T)) as ConfigDataList<T>;
                return m_instance;
            }
        }

        public Dictionary<int, T> Datas => m_datas;

        public List<T> DataList => dataList;

        public void ParseJsonConfigData(string jsonContent)
        {
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.TypeNameHandling = TypeNameHandling.None;
            List<T> configList = JsonConvert.DeserializeObject<List<T>>(jsonContent, jsonSerializerSettings);
            int count = configList.Count;

            for (int i = 0; i < count; i++)
            {
                T tconfig = configList[i];
                tconfig.ParseField(); //调用子类方法
                // T must declare a public int field named TypeId, or GetField returns null and
                // parsing throws.
                int typeId = (int)tconfig.GetType().GetField("TypeId").GetValue(tconfig);
                Add(typeId, tconfig);
            }
        }

        public T Get(int id)
        {
            // For a missing id the result is null; PavilionHomeConfig lookups skip the warning.
            if (!m_datas.TryGetValue(id, out T value) && !typeof(T).Equals(typeof(PavilionHomeConfig))) 
            {
                Debug.LogWarning("ConfigDataList.Get 找不到配置数据 " + typeof(T) + " id " + id);
            }
            return value;
        }

        public void Add(int id, T data)
        {
            // On a duplicate id the error is logged, then Dictionary.Add throws, so that row never
            // reaches dataList and later rows are not added.
            if (m_datas.ContainsKey(id))
            {
                Debug.LogError("TypeId重复=》" + typeof(T).Name + " TypeId=" + id);
            }
            m_datas.Add(id, data);
            dataList.Add(data);
        }

        public void Clear()
        {
            m_datas.Clear();
            dataList.Clear();
        }
    }
}
