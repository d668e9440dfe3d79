// Stands in for the game's server: the HTTP login endpoint and the TCP game port on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Starts the login endpoint and the game port on loopback ports of its choosing. The login
    /// answers the form POST the client's LoginModel sends; the game port speaks the client's
    /// framing (see Session). Accounts are kept by PlayerStore in the state folder: loaded at the
    /// start, written when an account is made, when a connection closes and when the server stops.
    /// </summary>
    public sealed class Server : IDisposable
    {
        private readonly Tables m_tables;
        private readonly Handlers m_handlers;
        private readonly Dictionary<string, Player> m_players = new Dictionary<string, Player>();
        private readonly List<Session> m_sessions = new List<Session>();
        private TcpListener m_httpListener;
        private TcpListener m_gameListener;
        private volatile bool m_running;
        private readonly PlayerStore m_store;
        private long m_nextPlayerId;
        private int m_gamePort;

        /// <param name="stateFolder">folder for the accounts' lasting state (null: kept in memory only)</param>
        public Server(string configFolder, string stateFolder)
        {
            m_tables = new Tables(configFolder);
            m_handlers = new Handlers(m_tables);
            m_store = new PlayerStore(stateFolder);
            m_nextPlayerId = m_store.Load(m_players);
        }

        /// <summary>
        /// The login URL (http://127.0.0.1:port/login), set by Start: the value for
        /// AppController.serverAddressURL.
        /// </summary>
        public string Address { get; private set; }

        public void Start()
        {
            m_running = true;
            m_gameListener = new TcpListener(IPAddress.Loopback, 0);
            m_gameListener.Start();
            m_gamePort = ((IPEndPoint)m_gameListener.LocalEndpoint).Port;

            m_httpListener = new TcpListener(IPAddress.Loopback, 0);
            m_httpListener.Start();
            int httpPort = ((IPEndPoint)m_httpListener.LocalEndpoint).Port;
            Address = "http://127.0.0.1:" + httpPort + "/login";

            new Thread(AcceptGame) { IsBackground = true, Name = "GameServer.Tcp" }.Start();
            new Thread(AcceptHttp) { IsBackground = true, Name = "GameServer.Http" }.Start();
            Console.WriteLine("[GameServer] login " + Address + ", game port " + m_gamePort);
        }

        public void Dispose()
        {
            m_running = false;
            try { m_gameListener?.Stop(); } catch (Exception) { }
            try { m_httpListener?.Stop(); } catch (Exception) { }
            Session[] sessions;
            lock (m_sessions)
            {
                sessions = m_sessions.ToArray();
                m_sessions.Clear();
            }
            foreach (Session s in sessions)
            {
                s.Close();
            }
            Save();
        }

        private void Save()
        {
            List<Player> players;
            long next;
            lock (m_players)
            {
                players = new List<Player>(m_players.Values);
                next = m_nextPlayerId;
            }
            try
            {
                m_store.Save(players, next);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[GameServer] saving the accounts failed: " + ex.Message);
            }
        }

        /// <summary>
        /// The player of an account presenting this connect key, or null.
        /// </summary>
        internal Player FindByConnectKey(string account, string connectKey)
        {
            lock (m_players)
            {
                Player p;
                if (account != null && m_players.TryGetValue(account, out p) && p.ConnectKey == connectKey)
                {
                    return p;
                }
                return null;
            }
        }

        /// <summary>
        /// The player of this id presenting this reconnect key (the key of its last login or
        /// reconnect), or null.
        /// </summary>
        internal Player FindByReconnectKey(long playerId, string reconnectKey)
        {
            lock (m_players)
            {
                foreach (Player p in m_players.Values)
                {
                    if (p.PlayerId == playerId && p.ConnectKey == reconnectKey)
                    {
                        return p;
                    }
                }
                return null;
            }
        }

        internal void Remove(Session session)
        {
            lock (m_sessions)
            {
                m_sessions.Remove(session);
            }
            if (session.Player != null)
            {
                Save();
            }
        }

        private void AcceptGame()
        {
            while (m_running)
            {
                TcpClient client;
                try
                {
                    client = m_gameListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    break;
                }
                Session session = new Session(this, m_handlers, client);
                lock (m_sessions)
                {
                    m_sessions.Add(session);
                }
                session.Start();
            }
        }

        #region HTTP login

        private void AcceptHttp()
        {
            while (m_running)
            {
                TcpClient client;
                try
                {
                    client = m_httpListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    break;
                }
                new Thread(() => ServeHttp(client)) { IsBackground = true, Name = "GameServer.HttpRequest" }.Start();
            }
        }

        private void ServeHttp(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string head = ReadHead(stream);
                    if (head == null)
                    {
                        return;
                    }
                    string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string contentType = "";
                    int length = 0;
                    bool chunked = false;
                    for (int i = 1; i < lines.Length; i++)
                    {
                        int colon = lines[i].IndexOf(':');
                        if (colon <= 0)
                        {
                            continue;
                        }
                        string name = lines[i].Substring(0, colon).Trim().ToLowerInvariant();
                        string value = lines[i].Substring(colon + 1).Trim();
                        if (name == "content-length")
                        {
                            length = int.Parse(value);
                        }
                        else if (name == "content-type")
                        {
                            contentType = value;
                        }
                        else if (name == "transfer-encoding")
                        {
                            chunked = value.ToLowerInvariant().Contains("chunked");
                        }
                    }
                    byte[] body = chunked ? ReadChunked(stream) : ReadBytes(stream, length);
                    string[] requestLine = lines[0].Split(' ');
                    string reply;
                    int status = 200;
                    if (requestLine.Length >= 2 && requestLine[0] == "POST" && requestLine[1].StartsWith("/login"))
                    {
                        Dictionary<string, string> form = ParseForm(contentType, body);
                        reply = Login(form);
                    }
                    else
                    {
                        status = 404;
                        reply = "{\"result\":1}";
                    }
                    byte[] replyBytes = Encoding.UTF8.GetBytes(reply);
                    string header = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n" +
                                    "Content-Type: application/json; charset=utf-8\r\n" +
                                    "Content-Length: " + replyBytes.Length + "\r\n" +
                                    "Connection: close\r\n\r\n";
                    byte[] headerBytes = Encoding.ASCII.GetBytes(header);
                    stream.Write(headerBytes, 0, headerBytes.Length);
                    stream.Write(replyBytes, 0, replyBytes.Length);
                    stream.Flush();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[GameServer] http error " + ex.Message);
                }
            }
        }

        private static byte[] ReadBytes(Stream stream, int length)
        {
            byte[] body = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0)
                {
                    break;
                }
                read += n;
            }
            return body;
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }

        private static byte[] ReadChunked(Stream stream)
        {
            MemoryStream body = new MemoryStream();
            while (true)
            {
                string sizeLine = ReadLine(stream).Split(';')[0].Trim();
                int size = sizeLine.Length == 0 ? 0 : Convert.ToInt32(sizeLine, 16);
                if (size == 0)
                {
                    ReadLine(stream);
                    return body.ToArray();
                }
                byte[] chunk = ReadBytes(stream, size);
                body.Write(chunk, 0, chunk.Length);
                ReadLine(stream);
            }
        }

        private static string ReadHead(Stream stream)
        {
            List<byte> bytes = new List<byte>();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    return null;
                }
                bytes.Add((byte)b);
                int c = bytes.Count;
                if (c >= 4 && bytes[c - 4] == '\r' && bytes[c - 3] == '\n' && bytes[c - 2] == '\r' && bytes[c - 1] == '\n')
                {
                    return Encoding.ASCII.GetString(bytes.ToArray(), 0, c - 4);
                }
            }
        }

        /// <summary>
        /// Fields of a url-encoded or multipart form.
        /// </summary>
        private static Dictionary<string, string> ParseForm(string contentType, byte[] body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            string text = Encoding.UTF8.GetString(body);
            int b = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (contentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && b >= 0)
            {
                string boundary = "--" + contentType.Substring(b + 9).Trim('"', ' ');
                foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
                {
                    int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    if (split < 0)
                    {
                        continue;
                    }
                    string partHead = part.Substring(0, split);
                    int n = partHead.IndexOf("name=\"", StringComparison.Ordinal);
                    if (n < 0)
                    {
                        continue;
                    }
                    string name = partHead.Substring(n + 6, partHead.IndexOf('"', n + 6) - n - 6);
                    string value = part.Substring(split + 4);
                    if (value.EndsWith("\r\n"))
                    {
                        value = value.Substring(0, value.Length - 2);
                    }
                    form[name] = value;
                }
                return form;
            }
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                form[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }
            return form;
        }

        /// <summary>
        /// The form holds data={"account":"..."}. The same account always gets the same player;
        /// each login hands out a fresh connect key that AUTH_LOGIN_CHECK must present.
        /// </summary>
        private string Login(Dictionary<string, string> form)
        {
            string account = null;
            string data;
            if (form.TryGetValue("data", out data))
            {
                try
                {
                    JObject json = JObject.Parse(data);
                    account = (string)json["account"];
                }
                catch (Exception)
                {
                    account = null;
                }
            }
            JObject reply = new JObject();
            if (string.IsNullOrEmpty(account))
            {
                reply["result"] = 1;
                return reply.ToString(Newtonsoft.Json.Formatting.None);
            }
            Player player;
            bool created = false;
            lock (m_players)
            {
                if (!m_players.TryGetValue(account, out player))
                {
                    player = m_handlers.NewPlayer(account, m_nextPlayerId++);
                    m_players.Add(account, player);
                    created = true;
                }
                player.ConnectKey = Guid.NewGuid().ToString("N");
            }
            if (created)
            {
                Save();
            }
            Console.WriteLine("[GameServer] http login account " + account + " playerId " + player.PlayerId);
            reply["result"] = 0;
            reply["connectKey"] = player.ConnectKey;
            reply["gameAddr"] = "127.0.0.1:" + m_gamePort;
            reply["account"] = account;
            return reply.ToString(Newtonsoft.Json.Formatting.None);
        }

        #endregion
    }
}
