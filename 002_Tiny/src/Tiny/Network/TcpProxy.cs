/*
 * Binds the NetProxy reliability layer to a TcpSocket. Update, called once per frame, drains
 * received messages into OnDataReceive, maps the socket state onto State, resends timed-out
 * messages while running and raises queued events. The background heartbeat thread sends
 * C2SHeartbeat reports of recent server sequence numbers and reads S2CHeartbeat replies. Heartbeat
 * and connect timeouts and loss of network lead to ReConnect, which counts attempts, and a server
 * reply of type 1103 ends a reconnect either as running or as exited.
 */
using cocosocket4unity;
using Tiny.Network;
using UnityEngine;
using System;

namespace Tiny.Network
{
    public class TcpProxy : NetProxy
    {
        public Action<int, string> OnReconnectConfirm;
        public Action<int> OnHeartTick;
        public int ServerTime { get; private set; }
        private TcpSocket m_socket;
        private bool m_confiring;
        /// <summary>
        /// Heartbeat every 15 s, reply timeout 5 s, WaitingRun limit 12 s and a reconnect limit of
        /// 4; ReSendSnd writes straight to the socket, so resends are not buffered again.
        /// </summary>
        public TcpProxy()
            : base()
        {
            m_socket = new TcpSocket();
            m_reconnectMaxCount = 4;
            m_reconnectCount = 0;
            m_confiring = false;
            SetHeartTime(15, 5, 12);
            m_socket.SetHeartMsg(1101);
            m_socket.OnConnectTimeOut = OnConnectTimeOut;
            m_socket.OnConnectDisable = OnConnectDisable;
            AddMsgEvent(1103, OnTcpConfirm);
            ReSendSnd = m_socket.Send;
        }


        protected override void InitHeartTime()
        {
            m_heartState = HeartTimeState.WaitSending;
            // Connect calls this first, but when the heartbeat was paused ResumeHearTime then
            // reloads the countdown to the full 15 s interval, so the 2 only stays if the
            // heartbeat was already running.
            m_heartTime = 2;
        }

        protected override void ResumeHearTime()
        {
            if (m_pauseHeartTime)
            {
                m_pauseHeartTime = false;
                // Goes straight to WaitSending rather than the base WaitingRun, so resuming here
                // never starts the m_keyTcpUdpTimeOut check.
                SetHearState(HeartTimeState.WaitSending);
            }
        }

        public override void Connect(string ip, int port, bool isIp)
        {
            // The count and confirm flag are reset before the socket opens; base.Connect then
            // re-enables reconnecting and the heartbeat.
            m_reconnectCount = 0;
            m_confiring = false;
            m_socket.Connect(ip, port, isIp);
            base.Connect(ip, port, isIp);
        }

        protected override void ReConnect()
        {
            if (m_needReconnect)
            {
                // With the limit 4, calls 1 to 3 try a socket reconnect if the socket is waiting
                // to reconnect, the 4th reaches the limit without trying, and later calls hold the
                // count at 4 for UpdateTheadEvent's equality check.
                m_reconnectCount++;
                if (m_reconnectCount > m_reconnectMaxCount)
                {
                    m_reconnectCount = m_reconnectMaxCount;
                    return;
                }

                if (m_reconnectCount < m_reconnectMaxCount)
                {
                    m_confiring = false;
                    Debug.Log("---------TcpProxy [ReConnect] ReconnectCount " + m_reconnectCount);
                    if (m_socket.State == TcpNetState.WaitingReconnect)
                    {
                        m_socket.ReConnect();
                        base.ReConnect();
                    }
                }
            }
        }

        public override void ExitConnect()
        {
            // Base first, so the dead-link event is queued and the heartbeat paused before the
            // socket is closed.
            base.ExitConnect();
            m_socket.ExitConnect();
        }

        public override void ShutDown()
        {
            m_socket.Dispose();
            RemoveMsgEvent(1103);
            base.ShutDown();
        }

        public override void Send(ByteBuf msg, float timeOutResend)
        {
            // Transmitted at once; the base call then buffers it for retry only when timeOutResend
            // is positive.
            m_socket.Send(msg);
            base.Send(msg, timeOutResend);//将邮寄任务加入缓冲区
        }
        //Update两个作用：1、处理接收到的消息，触发对应的回调；2、判断发送的数据是否超时，超时重发
        public void Update()
        {
            //先处理接收到的消息
            if (m_socket.HasData())             //将收到的checkblock传到解码器，判断是否将数据传给上层业务处理
            {
                // Every available message is handled before the state mapping below, so a 1103
                // confirmation handled here has already reset m_reconnectCount.
                ByteBuf msg = null;
                msg = m_socket.Receive();
                while (msg != null)
                {
                    OnDataReceive(msg);//执行接收回调
                    msg = m_socket.Receive(); //继续取数据
                }
            }

            if (m_socket.State == TcpNetState.Runing)
            {
                // After a reconnect the socket runs before the server confirms: State stays
                // WaitRuning and OnReconnected fires once, guarded by m_confiring, until
                // OnTcpConfirm resets the count.
                if (m_reconnectCount > 0)
                {
                    State = NetInState.WaitRuning;
                    if (!m_confiring)
                    {
                        m_confiring = true;
                        if (OnReconnected != null)
                        {
                            OnReconnected.Invoke();
                        }
                    }
                }
                else
                {
                    State = NetInState.Runing;
                }
            }
            else if (m_socket.State == TcpNetState.None)
            {
                State = NetInState.None;
            }
            //什么时候不能发送消息呢
            else if (!m_needReconnect && m_socket.State == TcpNetState.WaitingReconnect)
            {
                // After ExitConnect no reconnect will follow, so a socket waiting to reconnect
                // counts as None instead of WaitRuning.
                State = NetInState.None;
            }
            else if (m_socket.State == TcpNetState.Connect ||
                     m_socket.State == TcpNetState.Connected ||
                     m_socket.State == TcpNetState.Connecting ||
                     m_socket.State == TcpNetState.WaitingReconnect ||
                     m_socket.State == TcpNetState.Reconnect ||
                     m_socket.State == TcpNetState.Disconnect)
            {
                State = NetInState.WaitRuning;
            }

            if (State == NetInState.Runing)
            {
                //对超时的消息进行重发
                UpdateSendBuff(Time.deltaTime, ReSendSnd);
            }
            //处理线程抛送的事件
            UpdateTheadEvent();                     //处理线程抛送的事件
        }

        public override void SendHeartTimeMsg()
        {
            // Runs on the heartbeat thread; switching to WaitReceving first starts the reply
            // timeout from 0 before the message is built.
            base.SendHeartTimeMsg();

            ProtoVO.C2SHeartbeat c2SHeartbeat = new ProtoVO.C2SHeartbeat();

            // Reports up to 20 recent server sequence numbers kept by OnDataReceive; enumerating
            // the ConcurrentQueue works on a snapshot, so concurrent enqueues do not break it.
            c2SHeartbeat.serverSequenceNO.AddRange(RcvServerPartBuffNos); //告诉服务器已收到的服务器流水号

            //用ToArray可能导致崩溃

            ByteBuf requestMsg = ProtoUtil.Encode(ProtoVO.Game.GT_PLAYER_HEARTBEAT, c2SHeartbeat, 0); ;

            // Sequence number 0 and timeout 0: the heartbeat is never buffered or retried.
            Send(requestMsg, 0);
        }

        protected override void HeartTimeOut()
        {
            Debug.Log("---------TcpProxy [HeartTimeOut] ");
            // ReConnect runs before the base check, so the count it raises decides whether the
            // base exits the connection.
            ReConnect();
            base.HeartTimeOut();
        }

        protected override void ReceiveHeartTimeMsg()
        {
            // On a reply the server time is stored, the send countdown restarts, and OnHeartTick
            // runs on the heartbeat thread, not in Update.
            ByteBuf heartMsg = m_socket.ReceiveHeart();
            if (heartMsg != null)
            {
                ProtoVO.S2CHeartbeat heartTimeReturn = ProtoUtil.Decode<ProtoVO.S2CHeartbeat>(heartMsg);
                ServerTime = heartTimeReturn.serverTime;
                OnReceiveHeartTime();
                if (OnHeartTick != null)
                {
                    OnHeartTick(heartTimeReturn.serverTime);
                }
            }
        }

        private void OnConnectDisable()
        {
            Debug.Log("---------TcpProxy [OnConnectDisable] 网络不可用");
            ReConnect();
        }

        private void OnConnectTimeOut()
        {
            // The socket's connect timeout exits instead of retrying only while the count is above
            // the limit.
            if (m_reconnectCount > m_reconnectMaxCount)
            {
                Debug.Log("---------TcpProxy [OnConnectTimeOut] Stop Reconnect ");
                ExitConnect();
                PauseHeartTime();
                return;
            }
            ReConnect();
        }

        private void OnTcpConfirm(ByteBuf msg)
        {
            ProtoVO.S2CReconnect reconnect = ProtoUtil.Decode<ProtoVO.S2CReconnect>(msg);
            int result = reconnect.reconnectResult;
            // A result of -1 exits the connection; any other value marks it Runing at once, before
            // the next Update.
            if (result == -1)
            {
                Debug.Log("TcpProxy.OnTcpConfirm tcp 重连失败");
                ExitConnect();//重连失败，退出结束，
            }
            else
            {
                Debug.Log("TcpProxy.OnTcpConfirm tcp 重连成功，进入Running状态");
                State = NetInState.Runing;
            }

            // Reset in both cases, so the next Update maps a running socket to Runing and a later
            // loss counts from 0 again.
            m_reconnectCount = 0;
            m_confiring = false;
            if (OnReconnectConfirm != null)
            {
                OnReconnectConfirm(result, reconnect.reconnectKey);//通知UnityF_Game
            }
        }
    }
}
