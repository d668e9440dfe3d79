// Stands in for the publisher SDK's Java side: the ids it keeps for this device and install. They
// are made on first use and kept in the app's files (Application.persistentDataPath), so later
// runs see the same device; the session id is new for each run.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PublisherSdk
{
    internal static class Device
    {
        private const string FileName = "publisher-sdk-device.txt";
        private static readonly System.Random random = new System.Random();
        private static Dictionary<string, string> ids;
        private static string sessionId;

        public static string Id(string key)
        {
            if (ids == null)
            {
                ids = Load();
            }
            if (!ids.TryGetValue(key, out string id))
            {
                id = NewNumber();
                ids[key] = id;
                Save();
            }
            return id;
        }

        public static string SessionId()
        {
            return sessionId ?? (sessionId = Guid.NewGuid().ToString());
        }

        private static string NewNumber()
        {
            lock (random)
            {
                return random.Next(1000000, 9999999).ToString() + random.Next(100000, 999999).ToString();
            }
        }

        private static string FilePath()
        {
            string folder = Application.persistentDataPath;
            return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, FileName);
        }

        private static Dictionary<string, string> Load()
        {
            var loaded = new Dictionary<string, string>();
            string path = FilePath();
            if (path != null && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                    {
                        loaded[line.Substring(0, equals)] = line.Substring(equals + 1);
                    }
                }
            }
            return loaded;
        }

        private static void Save()
        {
            string path = FilePath();
            if (path == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var lines = new List<string>();
            foreach (var pair in ids)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(path, lines);
        }
    }
}
