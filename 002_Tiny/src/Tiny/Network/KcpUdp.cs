/**
 * @file KcpUdp.cs
 * @brief udp基础类
 * @date 2018年11月16日
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using cocosocket4unity;

namespace Tiny.Network
{
    /// <summary>
    /// Queues received datagrams and outgoing messages under locks and moves them into Kcp only
    /// inside UpdateKcp; Kcp in turn calls output to write segments to the connected UdpClient.
    /// </summary>
    public class KcpUdp : Output
    {
        protected UdpClient m_client;
        string m_host;
        int m_port;
        protected IPEndPoint m_serverAddr;  //服务器地址
        /// <summary>
        /// EndReceive writes the sender's address here on each datagram.
        /// </summary>
        IPEndPoint m_curAddr;    //接受到的地址

        Kcp m_kcp;  // kcp处理

        /// <summary>
        /// The constructor replaces this value; Connect adds one to it before each new Kcp when
        /// m_deadLinkChange is set.
        /// </summary>
        int m_conv = 121106; //kcp会话号 使用客户端的ID
        bool m_deadLinkChange = true;   //切换IP后是否改变KCPCONV 保证联系服务器的方法的状态与UDP服务器相同
        int m_nodelay = 100;    //loss 是否快速重传   激进模式
        int m_interval = 100;   // 检测快速重传时间
        int m_resends = 2;      //重传次数
        int m_nc = 0;
        int m_sndwnd = 32;      //发送窗口大小
        int m_rcvwnd = 32;      //接受窗口大小
        int m_mtu = 1400;       //最吧发送大小
        int m_rto = 100;        //最小重传时间



        LinkedList<ByteBuf> m_receiveds;    // 返回，已经接受到的。但是收到的不是当前顺序的则会先缓存，根据顺序，返回给上层
        object m_revlock = new object();
        protected LinkedList<ByteBuf> m_sends;   //准备发送的，断线状态会登录此数组，重连后发送
        protected object m_sndlock = new object();
        /// <summary>
        /// Set by receiving or sending so the next UpdateKcp runs Kcp.Update at once rather than
        /// waiting for the scheduled time.
        /// </summary>
        bool m_needUpdate;     //是否IO活动过，有活动过需要调用update

        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="conv">唯一ID</param>
        /// <param name="deadLinkChange">重新链接是否改变会话ID 如果重新建立udp链接使用正常使用true</param>
        public KcpUdp(int conv, bool deadLinkChange = true)
        {
            m_conv = conv;
            m_deadLinkChange = deadLinkChange;
            m_receiveds = new LinkedList<ByteBuf>();
            m_sends = new LinkedList<ByteBuf>();

         
        }

        /// <summary>
        /// 建立连接
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        public virtual void Connect(string host, int port)
        {
         
            // An empty host keeps the previous m_serverAddr, which is how Reconnect reuses the
            // address; IPAddress.Parse needs a literal address and runs outside the try, so a
            // malformed host throws to the caller.
            if(!String.IsNullOrEmpty(host))
            {
                m_serverAddr = new IPEndPoint(IPAddress.Parse(host), port);
            }
            
            try
            {
                if (m_serverAddr != null)
                {
                    m_host = host;
                    m_port = port;
                    // Example: a conv of 121106 gives 121107 on the first connect and 121108 on
                    // the next, so each link is a new Kcp session.
                    if(m_deadLinkChange)
                        m_conv++;
                    UnityEngine.Debug.LogFormat("KcpUdp.Connect 开始连接 host {0} port {1} kcpConv {2}", host, port,m_conv);
                    // A new Kcp drops any unacknowledged segments of the old session, while
                    // messages still queued in m_sends are kept.
                    m_kcp = new Kcp(m_conv, this, null);
                    m_kcp.NoDelay(m_nodelay, m_interval, m_resends, m_nc);
                    m_kcp.WndSize(m_sndwnd, m_rcvwnd);
                    m_kcp.SetMtu(m_mtu);
                    m_kcp.SetMinRto(m_rto);
                    m_client = new UdpClient(m_serverAddr.AddressFamily);
                    m_client.Connect(m_serverAddr);
                    // The client itself is passed as state so the callback ends its receive on
                    // that same client even after m_client is replaced.
                    m_client.BeginReceive(Received, m_client);

                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// 重连
        /// </summary>
        public virtual void Reconnect()
        {
            UnityEngine.Debug.LogFormat("KcpUdp.Reconnect 开始重连 "+m_host+" "+m_port);
            Connect(m_host, m_port);
        }

        protected void DisConnect()
        {
            try
            {
                UnityEngine.Debug.Log("KcpUdp.DisConnect 关闭UDP连接 ");
                m_client.Close();
                m_client = null;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        void Received(IAsyncResult ar)
        {
            try
            {
                UdpClient client = (UdpClient)ar.AsyncState;
                // A closed client has no socket; throwing here sends the error to HandleException
                // and ends the receive chain, since BeginReceive is not called again.
                if(client.Client == null)
                {
                    throw new Exception("udp异常 连接返回空对象");
                }

                byte[] bytes = client.EndReceive(ar, ref m_curAddr);
                lock (m_revlock)
                {
                    ByteBuf bb = new ByteBuf(bytes);
                    m_receiveds.AddLast(bb);
                    m_needUpdate = true;
                }
                // Re-arms the receive, so there is one pending receive per client.
                client.BeginReceive(Received, ar.AsyncState);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Only queues the message; nothing leaves until UpdateKcp passes it to Kcp.
        /// </summary>
        public void Send(ByteBuf content)
        {
            lock(m_sndlock)
            {
                UnityEngine.Debug.Log("KcpUdp.Send " + DateTime.Now.ToString("HH:mm:ss") + " 流水号 " + content.BufNo + " 消息类型 " + content.BufType);
                m_sends.AddLast(content);
                m_needUpdate = true;
            }    
        }

        public void UpdateKcp()
        {
            int recvd = 0 , now;
            lock (m_revlock)
            {
                for(;m_receiveds.Count>0; )
                {
                    ByteBuf bb = m_receiveds.First.Value;
                    m_kcp.Input(bb);
                    m_receiveds.RemoveFirst();
                }
            }

            // PeekSize reports the size of the next complete message, so the loop delivers each
            // finished message to HandleReceive on the updating thread.
            for( ; (recvd = m_kcp.PeekSize()) > 0; )
            {
                ByteBuf bb = new ByteBuf(recvd);
                if(m_kcp.Receive(bb)>0)
                {
                    HandleReceive(bb);
                }
            }

            // Queued sends enter Kcp after the received data has been processed.
            lock(m_sndlock)
            {
                for(; m_sends.Count > 0; )
                {
                    ByteBuf bb = m_sends.First.Value;
                    m_kcp.Send(bb);
                    m_sends.RemoveFirst();
                }
            }

            now = Environment.TickCount;

            // Kcp.Update runs when I/O happened or the time from the last Check is reached; Check
            // then sets the next time.
            if(m_needUpdate || now >= m_kcp.GetNextUpdate())
            {
                m_kcp.Update(now);
                m_kcp.SetNextUpdate(m_kcp.Check(now));
                m_needUpdate = false;
            }
        }

        protected virtual void HandleReceive(ByteBuf bb) { }
        
        protected virtual void HandleException(Exception ex) { }

        public override void output(ByteBuf msg, Kcp kcp, Object user)
        {
            try
            {
                if (m_client != null)
                {
                    m_client.Send(msg.GetRaw(), msg.ReadableBytes());
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// These setters only store values, which Connect applies to the next Kcp it creates.
        /// </summary>
        public void NoDelay(int nodelay, int interval, int resend, int nc)
        {
            m_nodelay = nodelay;
            m_interval = interval;
            m_resends = resend;
            m_nc = nc;
        }

        public void WndSize(int sndwnd, int rcvwnd)
        {
            m_sndwnd = sndwnd;
            m_rcvwnd = rcvwnd;
        }

        public void SetMtu(int mtu)
        {
            m_mtu = mtu;
        }

        public void SetMinRto(int min)
        {
            m_rto = min;
        }

        /// <summary>
        /// The next Connect still increments first when m_deadLinkChange is set: SetConv(500) leads
        /// to conv 501.
        /// </summary>
        public void SetConv(int conv)
        {
            m_conv = conv;
        }


    }
}
