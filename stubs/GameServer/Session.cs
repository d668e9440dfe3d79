// Stands in for the game's server: one client connection on the TCP game port.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// The client's framing: each frame is [int32 big-endian length N][N bytes].
    /// Client to server body: int32 msgId, int16 seqNo, protobuf.
    /// Server to client body: int32 msgId, int16 BufNo, int16 ClientBufNo, int8 Failed, protobuf.
    /// Replies carry the request's seqNo as ClientBufNo (the client's acknowledgement); pushes carry 0.
    /// BufNo is always 0, so the client never drops a message as a repeat.
    /// </summary>
    internal sealed class Session
    {
        private readonly Server m_server;
        private readonly Handlers m_handlers;
        private readonly TcpClient m_client;
        private readonly NetworkStream m_stream;
        private readonly object m_writeLock = new object();
        private volatile bool m_closed;

        public Player Player;

        public Session(Server server, Handlers handlers, TcpClient client)
        {
            m_server = server;
            m_handlers = handlers;
            m_client = client;
            m_client.NoDelay = true;
            m_stream = client.GetStream();
        }

        public void Start()
        {
            new Thread(ReadLoop) { IsBackground = true, Name = "GameServer.Session" }.Start();
        }

        public void Close()
        {
            if (m_closed)
            {
                return;
            }
            m_closed = true;
            try { m_client.Close(); } catch (Exception) { }
            Player player = Player;
            if (player != null)
            {
                lock (player)
                {
                    if (player.Session == this)
                    {
                        player.Session = null;
                        player.LogoutTime = Handlers.Now;
                    }
                }
            }
            m_server.Remove(this);
        }

        internal Player Login(string account, string connectKey)
        {
            return m_server.FindByConnectKey(account, connectKey);
        }

        internal Player Reconnect(long playerId, string reconnectKey)
        {
            return m_server.FindByReconnectKey(playerId, reconnectKey);
        }

        private void ReadLoop()
        {
            try
            {
                byte[] head = new byte[4];
                while (!m_closed)
                {
                    if (!ReadFully(head, 4))
                    {
                        break;
                    }
                    int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    if (length < 6 || length > 1024 * 128)
                    {
                        Console.WriteLine("[GameServer] bad frame length " + length);
                        break;
                    }
                    byte[] body = new byte[length];
                    if (!ReadFully(body, length))
                    {
                        break;
                    }
                    int msgId = (body[0] << 24) | (body[1] << 16) | (body[2] << 8) | body[3];
                    short seqNo = (short)((body[4] << 8) | body[5]);
                    byte[] proto = new byte[length - 6];
                    Buffer.BlockCopy(body, 6, proto, 0, proto.Length);
                    m_handlers.Dispatch(this, msgId, seqNo, proto);
                }
            }
            catch (Exception ex)
            {
                if (!m_closed)
                {
                    Console.WriteLine("[GameServer] session ended: " + ex.Message);
                }
            }
            Close();
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = m_stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }

        /// <summary>
        /// Writes one frame. failed is the header's Failed byte (0 success, -1 failure).
        /// </summary>
        public void Send<T>(int msgId, short clientBufNo, sbyte failed, T message)
        {
            byte[] proto;
            using (MemoryStream memory = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(memory, message);
                proto = memory.ToArray();
            }
            int bodyLength = 4 + 2 + 2 + 1 + proto.Length;
            byte[] frame = new byte[4 + bodyLength];
            WriteInt(frame, 0, bodyLength);
            WriteInt(frame, 4, msgId);
            frame[8] = 0;//BufNo
            frame[9] = 0;
            frame[10] = (byte)(clientBufNo >> 8);
            frame[11] = (byte)clientBufNo;
            frame[12] = (byte)failed;
            Buffer.BlockCopy(proto, 0, frame, 13, proto.Length);
            lock (m_writeLock)
            {
                if (m_closed)
                {
                    return;
                }
                try
                {
                    m_stream.Write(frame, 0, frame.Length);
                    m_stream.Flush();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[GameServer] send failed: " + ex.Message);
                }
            }
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
