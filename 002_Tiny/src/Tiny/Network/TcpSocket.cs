/*
 * Runs a TCP client on its own background thread. Callers set the target with Connect, queue
 * outgoing ByteBuf messages with Send, and poll Receive and ReceiveHeart. The thread's loop drives
 * a state machine through connecting, running and disconnecting. Each outgoing message is framed
 * with a 4-byte length header whose BitConverter byte order is reversed (big-endian on a
 * little-endian host). Incoming bytes build up in a read buffer and SplitPackets cuts them into
 * length-prefixed bodies, which go to the heartbeat queue when their type equals the id set by
 * SetHeartMsg and to the receive queue otherwise.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using cocosocket4unity;
using UnityEngine;

namespace Tiny.Network
{
    public class TcpSocket
    {
        #region 
        
        /// <summary>
        /// Set by ConnectCallback on a thread-pool thread and read by DoConnect once
        /// m_timeOutObject is signalled.
        /// </summary>
        private bool m_isConnectionSuccessful;
        private string m_ip;
        private int m_port;
        private Socket m_socket;
        /// <summary>
        /// Decoded non-heartbeat messages, filled by SplitPackets in the receive callback and
        /// drained by Receive; guarded by m_recvQueueLocker.
        /// </summary>
        private Queue<ByteBuf> m_recvMessageList;
        /// <summary>
        /// Messages waiting for DoSend to frame them into m_writeBuffer; guarded by
        /// m_sendQueueLocker.
        /// </summary>
        private Queue<ByteBuf> m_sendMessageList;
        /// <summary>
        /// Decoded messages whose type equals m_heartMsgType; guarded by m_hearQueueLocker.
        /// </summary>
        private Queue<ByteBuf> m_heartMessageList;
        /// <summary>
        /// Size of the length prefix written before every message body on the wire.
        /// </summary>
        private const int m_msgHeadLength = 4;
        private const int m_msgTypeLength = 4;
        /// <summary>
        /// 128 KiB read buffer; a single incoming message must fit in it together with its 4-byte
        /// header, or SplitPackets closes the connection.
        /// </summary>
        private const int m_readBufferLength = 1024 * 128;
        /// <summary>
        /// True while a BeginReceive is outstanding, so DoReceive does not start a second one;
        /// cleared in ReceiveCallback's finally.
        /// </summary>
        private bool m_readFlag;
        /// <summary>
        /// Count of unparsed bytes at the front of m_readBuffer; the next receive appends after
        /// them.
        /// </summary>
        private int m_readBufferSize;
        private byte[] m_readBuffer;
        /// <summary>
        /// True while a BeginSend is outstanding; cleared in SendCallback's finally.
        /// </summary>
        private bool m_writeFlag;
        /// <summary>
        /// Count of framed bytes at the front of m_writeBuffer that are not yet confirmed sent.
        /// </summary>
        private int m_writeBufferSize;
        private byte[] m_writeBuffer;
        /// <summary>
        /// Batching limit for DoSend: it stops adding messages once the next one would go past this
        /// size, unless the buffer is empty, in which case the buffer grows to fit that one
        /// message.
        /// </summary>
        private const int m_writeBufLength = 1024 * 12;
        
        #endregion
        
        #region 公有

        public TcpNetState State
        {
            get
            {
                return m_state;
            }
            // Every state transition is logged, including those made from the network thread and
            // socket callbacks.
            private set {
                Debug.Log("---------- TcpSocket.State.set " + value);
                m_state = value;
            }
        }
        
        private TcpNetState m_state;

        public bool Connected
        {
            get
            {
                return m_socket != null && m_socket.Connected;
            }
        }
        
        /// <summary>
        /// Raised on the network thread by ConnectTimeOutHandler after a failed or timed-out
        /// connect attempt.
        /// </summary>
        public Action OnConnectTimeOut;
        /// <summary>
        /// Raised on the network thread when the loop finds the state at Disconnect.
        /// </summary>
        public Action OnConnectDisable;
		
		#endregion

        #region 私有

        /// <summary>
        /// Reset before each connect attempt and signalled by ConnectCallback's finally, so
        /// DoConnect stops waiting whether the connect worked or not.
        /// </summary>
        private ManualResetEvent m_timeOutObject = new ManualResetEvent(false);
        private bool m_isIP = true;
        private readonly object m_recvQueueLocker = new object();
        private readonly object m_sendQueueLocker = new object();
        private readonly object m_hearQueueLocker = new object();
        /// <summary>
        /// Stays -1 until SetHeartMsg is called; SplitPackets compares each message type against
        /// it.
        /// </summary>
        private int m_heartMsgType = -1;
        
        #endregion

        #region 构造函数

        /// <summary>
        /// The network thread starts at once and runs until Dispose sets the state to Exit.
        /// </summary>
        public TcpSocket() {
            m_socket = null;
            State = TcpNetState.WaitingConnect;

            m_recvMessageList = new Queue<ByteBuf>();
            m_readBuffer = new byte[m_readBufferLength];

            m_sendMessageList = new Queue<ByteBuf>();
            m_writeBuffer = new byte[m_writeBufLength];

            m_heartMessageList = new Queue<ByteBuf>();
            
            DoResetData();
            
            // A background thread, so it does not keep the process alive on exit.
            Thread m_threadHandle = new Thread(DoTcpRuning) { IsBackground = true };
            m_threadHandle.Start();
        }
        
        #endregion

        #region 公有函数
        
        /// <summary>
        /// Only records the target and sets the Connect state; the network thread makes the
        /// connection on its next pass. When isIp is false, the host name is resolved through DNS
        /// and the first address is used.
        /// </summary>
        public void Connect(string ip, int port,bool isIp) {
            Debug.LogFormat("--------TcpSocket [Connect]  连接服务器 ip = {0}, port = {1}, isIp = {2}", ip, port, isIp);
            m_ip = ip;
            m_port = port;
            m_isIP = isIp;
            State = TcpNetState.Connect;
        }

        /// <summary>
        /// Closes the current socket, then the loop's Reconnect case runs DoConnect again with the
        /// stored ip and port.
        /// </summary>
        public void ReConnect() {
            DoClosed();
            State = TcpNetState.Reconnect;
        }

        /// <summary>
        /// WaitingConnect has no case in the loop, so the thread idles after closing until Connect
        /// is called again.
        /// </summary>
        public void ExitConnect() {
            DoClosed();
            State = TcpNetState.WaitingConnect;
        }

        public void SetHeartMsg(int heartMsgId)
        {
            m_heartMsgType = heartMsgId;
        }

        /// <summary>
        /// Only enqueues the message; DoSend frames and sends it on a later Runing pass. Messages
        /// still queued when DoClosed runs are dropped by DoClearData.
        /// </summary>
        public void Send(ByteBuf buffer) {
            lock (m_sendQueueLocker) { 
                m_sendMessageList.Enqueue(buffer);
            } 
        }

        public bool HasData()
        {
            return m_recvMessageList.Count > 0;
        }

        /// <summary>
        /// Returns null when nothing is queued, so callers poll it.
        /// </summary>
        public ByteBuf Receive() {
            ByteBuf buffer = null;
            lock (m_recvQueueLocker) {
                if (m_recvMessageList.Count > 0) {
                    buffer = m_recvMessageList.Dequeue();
                }
            }
            return buffer;
        }

        /// <summary>
        /// Returns null when empty. DoClearData does not clear this queue, so heartbeats can
        /// outlive a disconnect.
        /// </summary>
        public ByteBuf ReceiveHeart()
        {
            ByteBuf buffer = null;
            lock (m_hearQueueLocker)
            {
                if (m_heartMessageList.Count > 0)
                {
                    buffer = m_heartMessageList.Dequeue();
                }
            }

            return buffer;
        }
        
        #endregion
        
        #region connect
        
        /// <summary>
        /// Blocks the network thread for up to 5000 ms. The Connecting guard returns at once if an
        /// attempt is already under way. On success ConnectedHandler sets Connected. On failure or
        /// timeout ConnectTimeOutHandler closes the socket and parks at WaitingReconnect. An
        /// exception from parsing, DNS lookup or socket creation goes to DoClosed, which leaves the
        /// state at Disconnect.
        /// </summary>
        private void DoConnect() {
            if (State == TcpNetState.Connecting) {
                return;
            }
            State = TcpNetState.Connecting;
            try {
                Debug.Log("--------TcpSocket [DoConnect] TCP 开始连接");
                m_timeOutObject.Reset();
                m_isConnectionSuccessful = false;
                m_ip = m_ip.Trim();
                Debug.Log("--------TcpSocket [DoConnect] m_ip = " + m_ip);
                IPAddress ipAddr;
                if (m_isIP)
                {
                    ipAddr = IPAddress.Parse(m_ip);
                }
                else
                {
                    ipAddr = Dns.GetHostEntry(m_ip).AddressList[0];
                }
                IPEndPoint endPoint = new IPEndPoint(ipAddr, m_port);
                // The socket's address family must match the endpoint's, so an IPv6 address needs
                // an IPv6 socket.
                if (ipAddr.AddressFamily == AddressFamily.InterNetworkV6) {
                    Debug.Log("--------TcpSocket [DoConnect] Connect InterNetworkV6");
                    m_socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else {
                    Debug.Log("--------TcpSocket [DoConnect] Connect InterNetwork");
                    m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                m_socket.BeginConnect(endPoint, new AsyncCallback(ConnectCallback), m_socket);
                bool isFail = false;
                // WaitOne returns false only when 5000 ms pass without a signal. A true result
                // still needs m_isConnectionSuccessful checked, because the callback also signals
                // on failure.
                if (m_timeOutObject.WaitOne(5000, false)) {
                    if (!m_isConnectionSuccessful) { 
                        isFail = true;
                    }
                    else { 
                        isFail = false;
                        ConnectedHandler();
                    }
                }
                else {
                    isFail = true;
                }
                if (isFail)
                { 
                    ConnectTimeOutHandler(); 
                }
            }
            catch (Exception ex) {
                Debug.Log("--------SocketClient [DoConnect] TCP 连接异常: " + ex.Message);
                DoClosed();
            }
        }
        
        /// <summary>
        /// EndConnect throws on failure; the exception is caught and logged, and the finally always
        /// releases the waiting DoConnect.
        /// </summary>
        private void ConnectCallback(IAsyncResult asyncConnect)
        {
            try
            {
                m_isConnectionSuccessful = false;
                if (m_socket != null)
                {
                    m_socket.EndConnect(asyncConnect);
                    if (m_socket.Connected)
                    {
                        m_isConnectionSuccessful = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log("--------TcpSocket [ConnectCallback] TCP 连接结束异常 = " + ex.Message);
            }
            finally
            {
                m_timeOutObject.Set();
            }
        }

        /// <summary>
        /// Returns without touching the socket if the state is already Disconnect, so repeated
        /// calls are harmless. Otherwise it clears the send and receive queues, shuts down both
        /// directions while ignoring shutdown errors, then closes and nulls the socket. On a later
        /// pass the loop sees Disconnect and raises OnConnectDisable.
        /// </summary>
        private void DoClosed() {
            try {
                Debug.Log("--------TcpSocket [DoClosed] TCP 关闭连接");
                if (State == TcpNetState.Disconnect) {
                    return;
                }

                State = TcpNetState.Disconnect;
                if (m_socket != null)
                {
                    DoClearData();
                    try {
                        m_socket.Shutdown(SocketShutdown.Both);
                    }
                    catch (Exception shutdownEx) {
                        Debug.Log("--------TcpSocket [DoClosed] TCP Shutdown 异常 " + shutdownEx.Message);
                    }
                    m_socket.Close();
                    m_socket = null;
                }
            }
            catch (Exception ex) {
                Debug.Log("--------TcpSocket [DoClosed] TCP 异常 " + ex.Message);
            }
        }

        /// <summary>
        /// Checked at the start of every Runing pass. When the socket reports it is not connected,
        /// this closes it so the next pass handles Disconnect.
        /// </summary>
        private bool IsConnected() { 
            if (!m_socket.Connected) { 
                Debug.Log("--------TcpSocket [DoReceive] TCP 与服务器已完全断开连接，产生此原因可能是服务器关闭了连接或本地关闭了网络或连接不可用");
                DoClosed();
                return false; 
            }
            return true;
        }

        #endregion
        
        #region receive
        
        /// <summary>
        /// 异步接收数据到缓存区  
        /// </summary> 
        private void DoReceive() {
            if (m_readFlag) {
                return;
            }
            try {
                m_readFlag = true;
                // Receives into the free tail of m_readBuffer, after any partial message that
                // SplitPackets kept, so a message that arrives over several reads is joined.
                m_socket.BeginReceive(m_readBuffer, m_readBufferSize, m_readBufferLength - m_readBufferSize, SocketFlags.None, new AsyncCallback(ReceiveCallback), m_socket);
            }
            catch (Exception ex) {
                Debug.Log("--------TcpSocket[DoReceive] TCP DoReceive 异步开始接收数据异常" + ex.Message);
                DoClosed();
            }
        }
        
        private void ReceiveCallback(IAsyncResult iar) {
            try {
                if (m_socket != null) { 
                    int recvLength = m_socket.EndReceive(iar);
                    // A zero-byte read means the remote side closed the connection, so it is
                    // handled as a disconnect.
                    if (recvLength > 0) {
                        m_readBufferSize += recvLength;
                        if(m_readBufferSize > m_readBufferLength) {
                            m_readBufferSize = m_readBufferLength;
                        }
                        SplitPackets();
                    }
                    else {
                        DoClosed();
                    }
                }
            }
            catch (Exception ex) {
                Debug.Log("--------TcpSocket[ReceiveCallback] TCP ReceiveCallback 异步结束接收数据异常!" + ex.Message);
                DoClosed();
            }
            finally {
                m_readFlag = false;
            }
        }           
        
        /// <summary>
        /// Cuts as many complete messages as it can from the front of m_readBuffer. Example: with
        /// 13 bytes buffered and a header saying 6, one 6-byte body is taken, m_readBufferSize
        /// drops to 3 and startIndex ends at 10. The last 3 bytes then move to offset 0. With 8
        /// bytes buffered and a header saying 10, startIndex rewinds to 0 and the bytes wait for
        /// the next receive.
        /// </summary>
        private void SplitPackets() {
            int startIndex = 0;
            while (m_readBufferSize > m_msgHeadLength) {
				byte[] data =new byte[m_msgHeadLength];
				Buffer.BlockCopy(m_readBuffer, startIndex, data, 0, m_msgHeadLength);
				// The wire header is in reversed byte order; reversing it again lets BitConverter
				// read it on a little-endian host.
				Array.Reverse(data); 
                startIndex += m_msgHeadLength;
                int msgBody = BitConverter.ToInt32(data, 0);
                // A negative length, or one that cannot fit in the read buffer with its header,
                // can never complete, so the connection is closed.
                if (msgBody < 0 || msgBody > m_readBufferLength - m_msgHeadLength) {
                    Debug.Log("--------TcpSocket[SplitPackets] TCP 包长度无效 " + msgBody);
                    DoClosed();
                    return;
                }
				if (m_readBufferSize - m_msgHeadLength >= msgBody) {
                    byte[] body = new byte[msgBody];
                    Buffer.BlockCopy(m_readBuffer, startIndex, body, 0, msgBody);
                    ByteBuf buffer = new ByteBuf(body);
                    // Reads the leading body fields in a fixed order (an int type, two shorts,
                    // then a signed byte); this order must match the sender's layout.
                    buffer.BufType = buffer.ReadInt();
                    buffer.BufNo = buffer.ReadShort();
                    buffer.ClientBufNo = buffer.ReadShort();
                    buffer.Failed = buffer.ReadSbyte();

                    // Heartbeats go to their own queue so ReceiveHeart can drain them apart from
                    // normal traffic.
                    if (buffer.BufType == m_heartMsgType)
                    {
                        lock (m_hearQueueLocker)
                        {
                            m_heartMessageList.Enqueue(buffer);
                        }
                    }
                    else
                    {
                        lock (m_recvQueueLocker)
                        {
                            m_recvMessageList.Enqueue(buffer);
                        }
                    }
                    // Consumes the header and the body. Example: a 6-byte body removes 10 bytes
                    // from the count.
                    m_readBufferSize -= msgBody + m_msgHeadLength;
					startIndex += msgBody;
                } else {
					// Rewinds over the header just read, so the incomplete message stays intact
					// for the compaction below.
					startIndex -= m_msgHeadLength;
					break;
				}
            }
            // Moves the leftover partial bytes to offset 0, where DoReceive appends the next read.
            if (startIndex > 0 && m_readBufferSize > 0) {
                Buffer.BlockCopy(m_readBuffer, startIndex, m_readBuffer, 0, m_readBufferSize);
            }
        }

        #endregion

        #region send

        /// <summary>
        /// 异步发送数据  
        /// </summary> 
        private void DoSend() {
            // Only one BeginSend at a time; new messages wait in the queue until SendCallback
            // clears the flag.
            if (m_writeFlag) {
                return;
            }
            try {
                lock (m_sendQueueLocker) {
                    if (m_sendMessageList.Count == 0) {
                        return;
                    }
                    // Adds whole messages to the batch in queue order, after any bytes a partial
                    // send left at the front.
                    while (m_writeBufferSize < m_writeBufLength && m_sendMessageList.Count > 0) {
                        ByteBuf buffer = m_sendMessageList.Peek();
                        int length =  buffer.ReadableBytes();
                        // GetBytes on an int gives 4 bytes, so headSize is always 4.
                        byte[] headBuffer = BitConverter.GetBytes(length);
                        int headSize = headBuffer.Length;
                        // Example: with the 12288-byte limit, a 20000-byte message reaching an
                        // empty buffer grows m_writeBuffer to 20004 bytes and is sent alone. If
                        // other messages are already batched, it waits for a later pass.
                        if (m_writeBufferSize + length + headSize > m_writeBufLength) {
                            if (m_writeBufferSize > 0) {
                                break;
                            }
                            if (m_writeBuffer.Length < length + headSize) {
                                m_writeBuffer = new byte[length + headSize];
                            }
                        }
                        
                        //包头
                        Array.Reverse(headBuffer);
                        Buffer.BlockCopy(headBuffer, 0, m_writeBuffer, m_writeBufferSize, headSize);
                        m_writeBufferSize += headSize;

                        //包体
                        Buffer.BlockCopy(buffer.GetRaw(), 0, m_writeBuffer, m_writeBufferSize, length);
                        m_writeBufferSize += length;
                        // The message leaves the queue only after its bytes are copied into the
                        // batch.
                        m_sendMessageList.Dequeue();
                    }
                }

                // Sending starts at offset 0 because SendCallback moves unsent bytes to the front.
                if (m_writeBufferSize > 0) {
                    m_writeFlag = true;
                    m_socket.BeginSend(m_writeBuffer, 0, m_writeBufferSize, SocketFlags.None, new AsyncCallback(SendCallback), m_socket);
                }
            }
            catch (Exception ex) {
                Debug.Log("--------TcpSocket[DoSend] TCP DoSend 异步开始发送数据发生异常 " + ex.Message);
                DoClosed();
            }
        }

        /// <summary>
        /// Handles partial sends. Example: 100 bytes batched and 60 sent leaves 40, which are
        /// shifted to offset 0 and go out ahead of newly framed messages.
        /// </summary>
        private void SendCallback(IAsyncResult iar) {
            try {
                if (m_socket != null) { 
                    int sendLength = m_socket.EndSend(iar);
                    m_writeBufferSize -= sendLength;
                    if (m_writeBufferSize < 0) {
                        m_writeBufferSize = 0;
                    }
                    if (m_writeBufferSize > 0) {
                        Buffer.BlockCopy(m_writeBuffer, sendLength, m_writeBuffer, 0, m_writeBufferSize);
                    }
                }
            }
            catch (Exception ex) {
                Debug.Log("--------TcpSocket [SendCallback] TCP 异步结束发送数据发生异常   " + ex.Message);
                DoClosed();
            }
            finally {
                m_writeFlag = false;
            }
        }

        #endregion

        #region repeat method

        /// <summary>
        /// Runs at construction and after every successful connect, so each new connection starts
        /// with empty buffers and no pending flags.
        /// </summary>
        private void DoResetData() {
            m_readFlag = false;
            m_readBufferSize = 0;
            m_writeFlag = false;
            m_writeBufferSize = 0;
        }

        /// <summary>
        /// Only the send and receive queues are cleared; the heartbeat queue is left as is.
        /// </summary>
        private void DoClearData() {
            lock (m_sendQueueLocker) {
                m_sendMessageList.Clear();
            }
            lock (m_recvQueueLocker) {
                m_recvMessageList.Clear();
            }
        }
        
        #endregion

        #region main loop

        /// <summary>
        /// 网路线程处理
        /// </summary>
        private void DoTcpRuning() {
            // Polls every 5 ms until Dispose sets Exit. WaitingConnect and WaitingReconnect have
            // no case, so the thread idles in them. Exceptions are logged and the loop keeps
            // running.
            while (State != TcpNetState.Exit) {
                try {
                    switch (State) {
                        case TcpNetState.Connect: //仅调用一次连接
                            DoConnect();
                            break;
                        case TcpNetState.Connected://连接成功后，设置为连接状态。
                            State = TcpNetState.Runing;
                            break;
                        case TcpNetState.Runing:
                            // Each pass tries to start a send and a receive; each call returns at
                            // once if its own operation is still in flight.
                            if (IsConnected()) {
                                DoSend();
                                DoReceive();
                            }    
                            break;
                        case TcpNetState.Disconnect: //连接断开。
                            ConnectDisableHandler();
                            break;
                        case TcpNetState.Reconnect:
                            DoConnect();
                            break;
                    }
                    Thread.Sleep(5);
                }
                catch (Exception ex) {
                    Debug.Log("--------TcpSocket [DoTcpRuing] TCP 网络线程发生异常 " + ex.Message);
                }
            }
        }
        #endregion

        #region broadcast method

        /// <summary>
        /// Moves out of Disconnect before raising the event, so it fires once per disconnect and
        /// not on every loop pass.
        /// </summary>
        private void ConnectDisableHandler() {
            State = TcpNetState.WaitingReconnect;
            OnConnectDisable?.Invoke();
        }

        /// <summary>
        /// Runs on the network thread inside DoConnect; the loop turns Connected into Runing on its
        /// next pass.
        /// </summary>
        private void ConnectedHandler() {
            DoResetData();
            State = TcpNetState.Connected;
            Debug.Log("--------TcpSocket [ConnectedHandler] TCP 已连接上 SocketHashCode: " + m_socket.GetHashCode());
        }

        /// <summary>
        /// The network thread sleeps 2000 ms before raising OnConnectTimeOut. The state stays
        /// WaitingReconnect until a caller calls ReConnect or Connect.
        /// </summary>
        private void ConnectTimeOutHandler() {
            Debug.Log("--------TcpSocket [ConnectTimeOutHandler] TCP 连接不成功");
            DoClosed();
            State = TcpNetState.WaitingReconnect;
            Thread.Sleep(2000);
            OnConnectTimeOut?.Invoke();
        }

        #endregion

        /// <summary>
        /// Once the state is Exit, the loop ends and the network thread finishes.
        /// </summary>
        public void Dispose()
        {
            DoClosed();
            State = TcpNetState.Exit;
        }
    }
}
