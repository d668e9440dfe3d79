/**
 * @file KcpSocket.cs
 * @brief KCP接口的封部分功能
 * @date 2018年12月5日
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using cocosocket4unity;
using UnityEngine;
using Object = System.Object;

namespace Tiny.Network
{
    /// <summary>
    /// kcp的socket，仅支持连接服务器
    /// </summary>
    public class KcpSocket : KcpUdp
    {
        /// <summary>
        /// Received data messages and heartbeat messages are split by type into two lists, each
        /// with its own lock, because HandleReceive fills them on the update thread while Receive
        /// and ReceiveHeart drain them on the caller's thread.
        /// </summary>
        LinkedList<ByteBuf> m_revList;  // 接受到的消息列表
        LinkedList<ByteBuf> m_revHeartList;  // 接受到的消息列表
        object m_revlock = new object();
        object m_revHeartlock = new object();

        /// <summary>
        /// 是否在运行中
        /// </summary>
        /// <value></value>
        public bool Runing { get; private set; }
        Thread m_t;

        /// <summary>
        /// Until SetHeartMsg is called, only a message whose type reads as -1 is routed to the
        /// heartbeat list.
        /// </summary>
        int m_heartMsgType = -1;
        public KcpSocket(int conv, bool deadLinkChange = true) : base(conv,deadLinkChange)
        {
            m_revList = new LinkedList<ByteBuf>();
            m_revHeartList = new LinkedList<ByteBuf>();
            // These values only overwrite the base fields; they reach Kcp when Connect builds a
            // new Kcp object, so any later change takes effect on the next connect.
            NoDelay(0, 40, 2, 0);
            WndSize(64, 64);
            SetMtu(512);
            SetMinRto(100);
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="heartMsgId"></param>
        public void SetHeartMsg(int heartMsgId)
        {
            m_heartMsgType = heartMsgId;
        }

        public override void Connect(string host, int port)
        {
            base.Connect(host, port);
            // m_client stays null when no server address is known, so the update thread starts
            // only after a UDP client was created.
            if(m_client != null)
            {
                Start();
            }
        }

        public override void Reconnect()
        {
            // Stop closes the client and clears both lists; base.Reconnect then calls the
            // overridden Connect, which starts a fresh update thread.
            Stop();
            base.Reconnect();
        }

        public void Start()
        {
            if(!Runing)
            {
                if(m_t == null)
                {
                    m_t = new Thread(Run);
                }
                else
                {
                    // Waits for the previous thread to leave Run, which it does once Runing is
                    // false, so two threads never drive the same Kcp at once.
                    while ((m_t.ThreadState & ThreadState.Stopped) == 0)
                    {
                        Thread.Sleep(20);
                    }
                    m_t = new Thread(Run);
                }
                Runing = true;
                m_t.IsBackground = true;
                m_t.Start();
            }
        }

        public void Stop()
        {
            if (Runing)
            {
                Runing = false;
                // DisConnect sets m_client to null, after which output no longer sends.
                DisConnect();
                lock (m_revlock)
                {
                    m_revList.Clear();
                }
                lock (m_revHeartlock)
                {
                    m_revHeartList.Clear();
                }
            }
        }

        void Run()
        {
            while(Runing)
            {
                UpdateKcp();
                // Kcp is pumped about every 10 ms for as long as Runing stays true.
                Thread.Sleep(10);
            }
        }

        public void Receive(int maxCount, LinkedList<ByteBuf> receiver)
        {
            lock (m_revlock)
            {
                // Moves at most maxCount of the oldest messages; a maxCount of 0 moves none.
                for (;m_revList.Count>0 && maxCount>0; maxCount--)
                {
                    receiver.AddLast(m_revList.First.Value);
                    m_revList.RemoveFirst();
                }
            }
        }

        public ByteBuf ReceiveHeart()
        {
            ByteBuf heart = null;
            lock (m_revHeartlock)
            {
                if(m_revHeartList.Count>0)
                {
                    heart = m_revHeartList.First.Value;
                    m_revHeartList.RemoveFirst();
                }
            }
            return heart;
        }


        protected override void HandleReceive(ByteBuf bb)
        {
            // The header is read in order: an int type, a short number, a short client number and
            // a signed byte flag; routing then uses only the type.
            bb.BufType = bb.ReadInt();
            bb.BufNo = bb.ReadShort();
            bb.ClientBufNo = bb.ReadShort();
            bb.Failed = bb.ReadSbyte();
            if (bb.BufType == m_heartMsgType)
            {
                lock (m_revHeartlock)
                {
                    m_revHeartList.AddLast(bb);
                }
            }
            else
            {
                lock (m_revlock)
                {
                    m_revList.AddLast(bb);
                }
            }
        }

        protected override void HandleException(Exception ex)
        {
            // Stopping ends the update thread and closes the client, so the socket must be started
            // again by Connect or Reconnect.
            Stop();
            Debug.Log("KcpSocket.HandleException " + ex.Message);
        }
    }
}
