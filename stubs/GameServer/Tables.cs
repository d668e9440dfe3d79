// Stands in for the game's server: the config tables it shares with the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace GameServer
{
    /// <summary>
    /// Reads &lt;configFolder&gt;/&lt;ConfigClass&gt;.json (a JSON array of rows) into the client's
    /// Tiny.Config classes, rows keyed by their TypeId. A missing file gives an empty table.
    /// Each row then runs its ParseField, as the client's ConfigDataList does, so derived fields
    /// (e.g. RentTenantConfig.NowMoney) hold the client's values.
    /// </summary>
    internal sealed class Tables
    {
        private readonly string m_folder;
        private readonly Dictionary<Type, object> m_lists = new Dictionary<Type, object>();
        private readonly Dictionary<Type, object> m_maps = new Dictionary<Type, object>();

        public Tables(string folder)
        {
            m_folder = folder;
        }

        public List<T> Rows<T>()
        {
            lock (m_lists)
            {
                object list;
                if (!m_lists.TryGetValue(typeof(T), out list))
                {
                    list = Load<T>();
                    m_lists.Add(typeof(T), list);
                }
                return (List<T>)list;
            }
        }

        public T Get<T>(int typeId) where T : class
        {
            Dictionary<int, T> map;
            lock (m_maps)
            {
                object o;
                if (!m_maps.TryGetValue(typeof(T), out o))
                {
                    map = new Dictionary<int, T>();
                    FieldInfo field = typeof(T).GetField("TypeId");
                    foreach (T row in Rows<T>())
                    {
                        map[(int)field.GetValue(row)] = row;
                    }
                    m_maps.Add(typeof(T), map);
                }
                else
                {
                    map = (Dictionary<int, T>)o;
                }
            }
            T value;
            map.TryGetValue(typeId, out value);
            return value;
        }

        private List<T> Load<T>()
        {
            string path = Path.Combine(m_folder, typeof(T).Name + ".json");
            if (!File.Exists(path))
            {
                Console.WriteLine("[GameServer] no config table " + path);
                return new List<T>();
            }
            List<T> rows = JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(path)) ?? new List<T>();
            foreach (T row in rows)
            {
                Tiny.Config.ConfigBase config = row as Tiny.Config.ConfigBase;
                if (config != null)
                {
                    config.ParseField();
                }
            }
            return rows;
        }

        /// <summary>
        /// "a_b" pairs separated by sep ("98000_100,97000_5") as (id, count) pairs.
        /// </summary>
        public static List<int[]> Pairs(string text, char sep)
        {
            List<int[]> list = new List<int[]>();
            if (string.IsNullOrEmpty(text) || text == "-1" || text == "0")
            {
                return list;
            }
            foreach (string part in text.Split(sep))
            {
                string[] a = part.Trim().Split('_');
                if (a.Length < 2)
                {
                    continue;
                }
                int id, count;
                if (int.TryParse(a[0], out id) && int.TryParse(a[1], out count))
                {
                    list.Add(new[] { id, count });
                }
            }
            return list;
        }

        /// <summary>
        /// The whole numbers in a list written with any separator ("1,2", "1|2", "1_2").
        /// </summary>
        public static List<int> Ints(string text)
        {
            List<int> list = new List<int>();
            if (string.IsNullOrEmpty(text))
            {
                return list;
            }
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(text, "-?[0-9]+"))
            {
                list.Add(int.Parse(m.Value));
            }
            return list;
        }
    }
}
