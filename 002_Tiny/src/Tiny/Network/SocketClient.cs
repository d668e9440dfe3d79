/*
 * Runs a TCP client on one background thread started by the constructor: Connect, ReConnect and
 * Send only store settings, change State or enqueue data, and the thread acts on State every 5 ms.
 * Connecting resolves the address, begins an asynchronous connect and waits up to five seconds for
 * the callback, which sets State to Runing. While Runing, each pass flushes queued buffers as
 * length-prefixed frames and keeps one receive pending; received bytes are cut into frames and
 * queued for Receive. Both queues are shared across threads under separate locks, and DoClosed
 * empties them and closes the socket.
 */
using System;
using System.Text;
using cocosocket4unity;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;

namespace Tiny.Network
{
    public class SocketClient
    {
        private NetState m_state;
        /// <summary>
        /// Every assignment is logged, including those made from the network thread and async
        /// callbacks; DoNetProcess reads the backing field directly.
        /// </summary>
        public NetState State
        {
            get { return m_state; }
            set
            {
                m_state = value;
                UnityEngine.Debug.Log("--------SocketClient [State] " + m_state.ToString());
            }
        }

        private NetEventType m_eventType;
        /// <summary>
        /// Reports connection outcomes such as Connected and ConnectTimeOut from the connect path;
        /// only the constructor sets it back to None.
        /// </summary>
        public NetEventType EventType
        {
            get { return m_eventType; }
            set { m_eventType = value; }
        }

        private string m_ip;
        private int m_port;
        /// <summary>
        /// When false, m_ip is a host name that DoConnect resolves through DNS.
        /// </summary>
        private bool m_isIP = true;

        private Socket m_socket;
        /// <summary>
        /// Set by ConnectCallback and read by DoConnect after the wait ends, which tells a finished
        /// but failed attempt from a successful one.
        /// </summary>
        private bool m_isConnectionSuccessful = false;
        /// <summary>
        /// Signalled in ConnectCallback's finally block, so DoConnect's five-second wait ends as
        /// soon as the attempt finishes, whatever its result.
        /// </summary>
        private ManualResetEvent m_timeOutObject = new ManualResetEvent(false);

        /// <summary>
        /// Size of the big-endian length prefix before every frame in both directions; the value it
        /// carries counts only the body, not the prefix.
        /// </summary>
        private const int m_msgHeadLength = 4;
        private const int m_msgTypeLength = 4;
        /// <summary>
        /// 131072 bytes; received bytes accumulate here until a whole frame is present, so a frame
        /// body can be at most 131068 bytes.
        /// </summary>
        private const int m_readBufferLength = 128 * 1024;
        /// <summary>
        /// True while a BeginReceive is outstanding, so DoReceive never posts a second one.
        /// </summary>
        private bool m_readFlag;
        /// <summary>
        /// Count of unparsed bytes kept at the start of m_readBuffer.
        /// </summary>
        private int m_readBufferSize;
        private byte[] m_readBuffer;
        /// <summary>
        /// Parsed frames waiting for Receive, guarded by m_recvQueueLocker.
        /// </summary>
        private Queue<ByteBuf> m_recvMessageList;
        private Queue<ByteBuf> m_sendMessageList;
        private readonly object m_recvQueueLocker = new object();
        private readonly object m_sendQueueLocker = new object();

        /// <summary>
        /// Starting size of the outgoing batch buffer; DoSend swaps in a larger array when a single
        /// frame would not fit.
        /// </summary>
        private const int m_writeBufLength = 4096;
        /// <summary>
        /// True while a BeginSend is outstanding; DoSend packs nothing new until SendCallback
        /// clears it.
        /// </summary>
        private bool m_writeFlag;
        /// <summary>
        /// Bytes packed into m_writeBuffer that the socket has not yet reported as sent.
        /// </summary>
        private int m_writeBufferSize;
        private byte[] m_writeBuffer;

        public SocketClient()
        {
            m_socket = null;
            State = NetState.Default;
            EventType = NetEventType.None;

            m_recvMessageList = new Queue<ByteBuf>();
            m_readFlag = false;
            m_readBufferSize = 0;
            m_readBuffer = new byte[m_readBufferLength];

            m_sendMessageList = new Queue<ByteBuf>();
            m_writeFlag = false;
            m_writeBufferSize = 0;
            m_writeBuffer = new byte[m_writeBufLength];

            // The thread starts at once and loops until State becomes Stop; as a background thread
            // it does not keep the process alive.
            Thread netProcessThread = new Thread(new ThreadStart(this.DoNetProcess));
            netProcessThread.IsBackground = true;
            netProcessThread.Start();
        }

        /// <summary>
        /// Only stores the target and sets State; the network thread sees Connect on its next pass
        /// and makes the connection.
        /// </summary>
        public void Connect(string ip, int port, bool isIp)
        {
            m_ip = ip;
            m_port = port;
            m_isIP = isIp;
            State = NetState.Connect;
        }

        /// <summary>
        /// Reuses the address and port stored by the last Connect call.
        /// </summary>
        public void ReConnect()
        {
            State = NetState.Reconnect;
        }

        public void DisConnect()
        {
            DoClosed();
            // DoClosed sets Disconnect itself, but this assignment still applies if DoClosed threw
            // before reaching its own.
            State = NetState.Disconnect;
        }

        /// <summary>
        /// Callable from any thread; the buffer is only queued here, then framed and written later
        /// by DoSend on the network thread. Buffers still queued when the connection closes are
        /// discarded.
        /// </summary>
        public void Send(ByteBuf buffer)
        {
            lock (m_sendQueueLocker)
            {
                m_sendMessageList.Enqueue(buffer);
            }
        }

        /// <summary>
        /// Returns one parsed frame, or null when the state is not Runing or the queue is empty;
        /// the count is checked again inside the lock because the network thread can change the
        /// queue in between.
        /// </summary>
        public ByteBuf Receive()
        {
            if (m_state != NetState.Runing)
            {
                return null;
            }

            ByteBuf buffer = null;
            if (m_recvMessageList.Count > 0)
            {
                lock (m_recvQueueLocker)
                {
                    if (m_recvMessageList.Count > 0)
                    {
                        buffer = m_recvMessageList.Dequeue();
                    }
                }
            }
            return buffer;
        }

        public bool IsConnected()
        {
            if (m_socket != null && m_socket.Connected)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs on the network thread and blocks it for up to 5000 ms. Every failure path
        /// (exception, timeout, or a callback without success) closes the socket and sets EventType
        /// to ConnectTimeOut; success is reported by ConnectCallback instead.
        /// </summary>
        public void DoConnect()
        {
            try
            {
                UnityEngine.Debug.Log("--------SocketClient [DoConnect] TCP 开始连接");
                m_timeOutObject.Reset();
                m_isConnectionSuccessful = false;

                m_ip = m_ip.Trim();
                IPAddress ipAddress;
                if (m_isIP)
                {
                    ipAddress = IPAddress.Parse(m_ip);
                }
                else
                {
                    // Takes the first address that DNS returns; the socket's address family
                    // follows it, so an IPv6 result gives an IPv6 socket.
                    ipAddress = Dns.GetHostEntry(m_ip).AddressList[0];
                }

                IPEndPoint ipEndpoint = new IPEndPoint(ipAddress, m_port);

                m_socket = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                m_socket.BeginConnect(ipEndpoint, new AsyncCallback(ConnectCallback), m_socket);

                // WaitOne returns true when the callback signalled in time; the success flag then
                // decides the outcome.
                if (m_timeOutObject.WaitOne(5000, false) == true)
                {
                    if (!m_isConnectionSuccessful)
                    {
                        DoClosed();
                        UnityEngine.Debug.Log("--------SocketClient [DoConnect] TCP 连接不成功");
                        EventType = NetEventType.ConnectTimeOut;
                    }
                }
                else
                {
                    DoClosed();
                    EventType = NetEventType.ConnectTimeOut;
                    UnityEngine.Debug.Log("--------SocketClient [DoConnect] TCP连接等待超时， 连接不成功");
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("--------SocketClient [DoConnect] TCP连接异常: " + ex.Message);
                DoClosed();
                EventType = NetEventType.ConnectTimeOut;
            }
        }

        /// <summary>
        /// Runs when the connect attempt ends. On success it resets the read and write counters
        /// before setting State to Runing, so the network loop starts with empty buffers.
        /// </summary>
        private void ConnectCallback(IAsyncResult asyncConnect)
        {
            m_isConnectionSuccessful = false;
            try
            {

                if (m_socket != null)
                {
                    m_socket.EndConnect(asyncConnect);
                }

                if (m_socket == null || !m_socket.Connected)
                {
                    UnityEngine.Debug.Log("--------SocketClient [ConnectCallback] TCP连接后等待服务端返回超时");
                    if (m_socket != null)
                    {
                        DoClosed();
                    }
                }
                else
                {
                    //客户端和服务器端 连接成功
                    m_isConnectionSuccessful = true;

                    //状态
                    m_readFlag = false;
                    m_readBufferSize = 0;
                    m_writeFlag = false;
                    m_writeBufferSize = 0;

                    // Setting Runing is what makes DoNetProcess start sending and receiving.
                    State = NetState.Runing;
                    EventType = NetEventType.Connected;

                    UnityEngine.Debug.Log("--------SocketClient [ConnectCallback] TCP 已连接上 SocketHashCode: " + m_socket.GetHashCode() + " 当前状态: " + m_state);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("--------SocketClient [ConnectCallback] TCP Exception = " + ex.Message);
            }
            finally
            {
                // Signal that the connection has been made. 
                m_timeOutObject.Set();
            }
        }

        /// <summary>
        /// Drops queued outgoing data, shuts down and closes the socket, sets State to Disconnect
        /// and drops received frames not yet taken. With m_socket already null it only clears the
        /// queues and sets the state; exceptions are logged, not rethrown.
        /// </summary>
        private void DoClosed()
        {
            try
            {
                lock (m_sendQueueLocker)
                {
                    m_sendMessageList.Clear();
                }
                if (m_socket != null)
                {
                    if (m_socket.Connected)
                    {
                        m_socket.Shutdown(SocketShutdown.Both);
                    }
                    m_socket.Close();
                }

                m_socket = null;
                State = NetState.Disconnect;
                lock (m_recvQueueLocker)
                {
                    m_recvMessageList.Clear();
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("--------SocketClient [ConnectCallback] TCP DoClosed 异常 " + ex);
            }
        }

        /// <summary>
        /// Called on every loop pass while Runing and returns at once if a receive is still
        /// pending. The new receive fills the free space after the m_readBufferSize bytes already
        /// held, so a partial frame from the previous read stays ahead of the new bytes.
        /// </summary>
        private bool DoReceive()
        {
            if (!m_socket.Connected)
            {
                UnityEngine.Debug.Log("--------SocketClient [DoReceive] TCP 与服务器已断开连接，接收数据失败");
                DoClosed();
                return false;
            }

            if (m_readFlag)
            {
                return true;
            }

            try
            {
                m_readFlag = true;
                m_socket.BeginReceive(m_readBuffer, m_readBufferSize, m_readBufferLength - m_readBufferSize,
                   SocketFlags.None, new AsyncCallback(ReceiveCallback), m_socket);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("--------SocketClient[DoReceive] TCP DoReceive TCP接收数据异常" + ex);
                DoClosed();
                return false;
            }

            return true;
        }

        /// <summary>
        /// A read of zero bytes means the peer closed the connection, so the client closes too.
        /// Otherwise the byte count grows and SplitPackets runs on this callback thread. m_readFlag
        /// is cleared in finally so the next loop pass can post another receive.
        /// </summary>
        private void ReceiveCallback(IAsyncResult iar)
        {
            try
            {
                if (m_socket != null)
                {
                    int read = m_socket.EndReceive(iar);
                    if (read > 0)
                    {
                        m_readBufferSize = m_readBufferSize + read;
                        if (m_readBufferSize > m_readBufferLength)
                        {
                            m_readBufferSize = m_readBufferLength;
                        }

                        SplitPackets();
                    }
                    else
                    {
                        DoClosed();
                    }
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("--------SocketClient[ReceiveCallback] TCP ReceiveCallback 接收数据异常!" + ex);
            }
            finally
            {
                m_readFlag = false;
            }
        }

        /// <summary>
        /// Cuts as many complete frames as possible from the front of m_readBuffer; inside the loop
        /// m_readBufferSize counts the bytes left after startIndex. Example: 12 bytes held and a
        /// header of 6 means the body at offsets 4 to 9 is queued and 2 bytes remain at offset 10.
        /// The loop stops because 2 is not above 4, and those 2 bytes move to offset 0 for the next
        /// read.
        /// </summary>
        private void SplitPackets()
        {
            try
            {
                int startIndex = 0;
                while (m_readBufferSize > 4)
                {
                    try
                    {
                        byte[] buflen = new byte[4];
                        Buffer.BlockCopy(m_readBuffer, startIndex, buflen, 0, 4);
                        // Reversing the bytes before BitConverter reads the header as big-endian
                        // on a little-endian host.
                        Array.Reverse(buflen);
                        startIndex = startIndex + 4;

                        int len = BitConverter.ToInt32(buflen, 0);
                        // A negative length, or one larger than the buffer could ever hold,
                        // discards everything buffered and closes the connection.
                        if (len < 0 || len > m_readBufferLength - m_msgHeadLength)
                        {
                            UnityEngine.Debug.Log("--------SocketClient[SplitPackets] TCP SplitPackets 包长度非法 " + len);
                            m_readBufferSize = 0;
                            DoClosed();
                            return;
                        }

                        // Incomplete frame: step back over the header so it is kept and parsed
                        // again once more bytes arrive.
                        if (m_readBufferSize < len + 4)
                        {
                            startIndex = startIndex - 4;
                            break;
                        }
                        else
                        {
                            byte[] packet = new byte[len];
                            Buffer.BlockCopy(m_readBuffer, startIndex, packet, 0, len);

                            ByteBuf buffer = new ByteBuf(packet);
                            // The ReadInt and ReadShort results are stored on the ByteBuf as
                            // BufType and BufNo before it is queued, so queue readers get them
                            // already filled.
                            buffer.BufType = buffer.ReadInt();
                            buffer.BufNo = buffer.ReadShort();
                            lock (m_recvQueueLocker)
                            {
                                m_recvMessageList.Enqueue(buffer);
                            }

                            m_readBufferSize = m_readBufferSize - len - 4;
                            startIndex = startIndex + len;
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }

                // Needed only when something was consumed and bytes remain; a zero startIndex
                // means the data already sits at the front.
                if (startIndex > 0 && m_readBufferSize > 0)
                {
                    Buffer.BlockCopy(m_readBuffer, startIndex, m_readBuffer, 0, m_readBufferSize);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("--------SocketClient[SplitPackets] TCP SplitPackets 分包处理异常 " + ex);
            }
        }

        /// <summary>
        /// Batches queued buffers into m_writeBuffer, each written as a 4-byte big-endian body
        /// length followed by the body, then posts one BeginSend for the batch. Example with the
        /// 4096-byte buffer and queued bodies of 100 and 5000 bytes: the first takes 104 bytes, and
        /// the second would need 5108, so it waits. On a later pass the buffer is empty, so it is
        /// replaced by a 5004-byte array and that frame is sent.
        /// </summary>
        private bool DoSend()
        {
            if (!m_socket.Connected)
            {
                UnityEngine.Debug.Log("--------SocketClient[DoSend] TCP DoSend 与服务器已断开连接，发送数据失败");
                DoClosed();
                return false;
            }

            if (m_writeFlag)
            {
                return true;
            }

            try
            {
                lock (m_sendQueueLocker)
                {
                    if (m_sendMessageList.Count == 0)
                    {
                        return true;
                    }

                    int maxBufferSize = m_writeBuffer.Length;
                    ByteBuf buffer;

                    while (m_writeBufferSize < maxBufferSize && m_sendMessageList.Count > 0)
                    {
                        buffer = m_sendMessageList.Peek();

                        int bufferLen = buffer.ReadableBytes();
                        // Only an empty buffer is enlarged, so bytes already packed are never
                        // split; the larger array stays in use afterwards.
                        if (m_writeBufferSize == 0 && m_msgHeadLength + bufferLen > m_writeBuffer.Length)
                        {
                            m_writeBuffer = new byte[m_msgHeadLength + bufferLen];
                            maxBufferSize = m_writeBuffer.Length;
                        }
                        if ((m_writeBufferSize + m_msgHeadLength + bufferLen) > maxBufferSize)
                        {
                            break;
                        }

                        byte[] len = BitConverter.GetBytes(bufferLen);
                        Array.Reverse(len);
                        Buffer.BlockCopy(len, 0, m_writeBuffer, m_writeBufferSize, len.Length);
                        m_writeBufferSize += len.Length;

                        Buffer.BlockCopy(buffer.GetRaw(), 0, m_writeBuffer, m_writeBufferSize, bufferLen);
                        m_writeBufferSize += bufferLen;

                        // Dequeued only after the copy, so a frame that does not fit stays at the
                        // head of the queue for the next pass.
                        m_sendMessageList.Dequeue();
                    }
                }

                try
                {
                    if (m_writeBufferSize > 0)
                    {
                        m_writeFlag = true;
                        m_socket.BeginSend(m_writeBuffer, 0, m_writeBufferSize, 0, SendCallback, m_socket);
                    }
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.Log("--------SocketClient[DoSend] TCP DoSend 异常1. " + ex);
                    return false;
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("--------SocketClient[DoSend] TCP DoSend 异常2. " + ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Drops the bytes the socket reported as sent and moves any unsent tail to the front,
        /// where the next DoSend appends new frames after it. Example: with 300 bytes packed and
        /// 200 sent, 100 bytes move from offset 200 to 0.
        /// </summary>
        private void SendCallback(IAsyncResult iar)
        {
            try
            {
                if (m_socket != null)
                {
                    int send = m_socket.EndSend(iar);
                    m_writeBufferSize -= send;
                    if (m_writeBufferSize < 0)
                    {
                        m_writeBufferSize = 0;
                    }
                    if (m_writeBufferSize > 0)
                    {
                        Buffer.BlockCopy(m_writeBuffer, send, m_writeBuffer, 0, m_writeBufferSize);
                    }
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("--------SocketClient[SendCallback] TCP SendCallback 异常   " + ex);
            }
            finally
            {
                m_writeFlag = false;
            }
        }

        /// <summary>
        /// Polls State every 5 ms until it becomes Stop. Connect and Reconnect are first switched
        /// to Connecting or Reconnecting, so the blocking DoConnect starts once per request; while
        /// Runing, each pass sends before it receives. Exceptions are logged and the loop carries
        /// on.
        /// </summary>
        private void DoNetProcess()
        {
            while (m_state != NetState.Stop)
            {
                try
                {
                    if (m_state == NetState.Connect)
                    {
                        State = NetState.Connecting;
                        DoConnect();
                    }
                    else if (m_state == NetState.Runing)
                    {
                        DoSend();
                        DoReceive();
                    }
                    else if (m_state == NetState.Reconnect)
                    {
                        State = NetState.Reconnecting;
                        DoConnect();
                    }

                    Thread.Sleep(5);
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.Log("--------SocketClient [DoNetProcess] TCP线程异常 " + ex);
                    continue;
                }
            }
        }
    }
}
