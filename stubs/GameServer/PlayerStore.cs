// Stands in for the game's server: the accounts' lasting state, one JSON file in a folder the host gives.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace GameServer
{
    /// <summary>
    /// Keeps every account's Player and the next free playerId in &lt;folder&gt;/players.json, so an
    /// account finds its player again in a later run. Without a folder nothing is kept.
    /// </summary>
    internal sealed class PlayerStore
    {
        public const long FirstPlayerId = 10001;

        private readonly string m_path;

        public PlayerStore(string folder)
        {
            m_path = string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, "players.json");
        }

        private sealed class Saved
        {
            public long NextPlayerId = FirstPlayerId;
            public List<Player> Players = new List<Player>();
        }

        /// <summary>
        /// Fills players (by account) from the file; returns the next free playerId.
        /// </summary>
        public long Load(Dictionary<string, Player> players)
        {
            if (m_path == null || !File.Exists(m_path))
            {
                return FirstPlayerId;
            }
            Saved saved = JsonConvert.DeserializeObject<Saved>(File.ReadAllText(m_path));
            long next = FirstPlayerId;
            foreach (Player p in saved.Players)
            {
                players[p.Account] = p;
                next = Math.Max(next, p.PlayerId + 1);
            }
            Console.WriteLine("[GameServer] " + saved.Players.Count + " accounts from " + m_path);
            return Math.Max(next, saved.NextPlayerId);
        }

        /// <summary>
        /// Writes all players, each under its own lock, through a temporary file.
        /// </summary>
        public void Save(ICollection<Player> players, long nextPlayerId)
        {
            if (m_path == null)
            {
                return;
            }
            StringWriter text = new StringWriter();
            using (JsonTextWriter writer = new JsonTextWriter(text))
            {
                writer.WriteStartObject();
                writer.WritePropertyName("NextPlayerId");
                writer.WriteValue(nextPlayerId);
                writer.WritePropertyName("Players");
                writer.WriteStartArray();
                JsonSerializer serializer = JsonSerializer.CreateDefault();
                foreach (Player p in players)
                {
                    lock (p)
                    {
                        serializer.Serialize(writer, p);
                    }
                }
                writer.WriteEndArray();
                writer.WriteEndObject();
            }
            lock (this)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_path));
                string temp = m_path + ".tmp";
                File.WriteAllText(temp, text.ToString());
                File.Move(temp, m_path, true);
            }
        }
    }
}
