/*
 * Keeps the client-side bookkeeping for a reliable message channel. Outgoing messages with a
 * resend timeout wait in m_sndBuffs until the server acknowledges their sequence number or their
 * type. Incoming messages are checked against server sequence numbers already seen before their
 * registered callback runs, and a background thread drives a heartbeat timer. Subclasses supply
 * the transport: they call Send, feed each received message into OnDataReceive, and call
 * UpdateSendBuff and UpdateTheadEvent from their per-frame update. Most access to m_sndBuffs and
 * the acknowledgement lists is guarded by a lock on m_sndBuffs, and the heartbeat does no work
 * until Connect resumes it.
 */
using cocosocket4unity;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;


namespace Tiny.Network
{
    /// <summary>
    /// NET连接状态
    /// </summary>
    public enum NetInState
    {
        /// <summary>
        /// 无状态
        /// </summary>
        None,
        /// <summary>
        /// 等待运行
        /// </summary>
        WaitRuning,
        /// <summary>
        /// 运行中
        /// </summary>
        Runing,
        /// <summary>
        /// 等待重连确认
        /// </summary>
        WaitConfirm,
        /// <summary>
        /// 退出
        /// </summary>
        Eixted
    }

    /// <summary>
    /// 心跳包状态
    /// </summary>
    public enum HeartTimeState
    {
        /// <summary>
        /// 等待发送
        /// </summary>
        WaitSending,
        /// <summary>
        /// 等待接收
        /// </summary>
        WaitReceving,
        /// <summary>
        /// 等待运行
        /// </summary>
        WaitingRun
    }

    public class NetProxy
    {
        protected string m_ip;//服务器IP地址
        protected int m_port;//服务器端口

        protected bool m_isIp = true;//是否为IP
        /// <summary>
        /// Seconds loaded into the countdown when the heartbeat enters WaitSending; each 30 ms tick
        /// subtracts 0.03, so a value of 20 takes about 667 ticks.
        /// </summary>
        protected int m_heartInterval = 20;//心跳时间间隔（多久发送一次心跳包）
        /// <summary>
        /// Heartbeat timer shared with the heartbeat thread: it counts down toward 0 in WaitSending
        /// and up from 0 in WaitReceving and WaitingRun, moving 0.03 per 30 ms tick so it roughly
        /// tracks seconds.
        /// </summary>
        protected float m_heartTime = 2;//静默时间
        /// <summary>
        /// Seconds the timer may count up in WaitReceving before HeartTimeOut runs.
        /// </summary>
        protected int m_heartTimeOut = 5;
        /// <summary>
        /// Seconds the timer may count up in WaitingRun before KeyTcpUdpTimeOutHandler runs.
        /// </summary>
        protected int m_keyTcpUdpTimeOut = 5;
        /// <summary>
        /// HeartTimeOut exits once m_reconnectCount is above this limit, while UpdateTheadEvent
        /// reports failure when the count equals it.
        /// </summary>
        protected int m_reconnectMaxCount = 3;
        protected HeartTimeState m_heartState;  //心跳包的状态
        protected int m_reconnectCount;  //重连次数

        //保存发送消息
        protected List<SendBuff> m_sndBuffs;

        /// <summary>
        /// UpdateSendBuff only resends timed-out messages while this is Runing, and DeadLink drops
        /// it to None.
        /// </summary>
        public NetInState State { get; protected set; }
        //待发送确认消息编号
        private List<int> m_rcvAckBuffNos;
        //存储缓存的回推的流水号列表,要求服务器重发消息用的
        private List<int> m_rcvSpecialMsgs;
        //存储收到的消息流水号，为了过滤重复的消息使用
        private Dictionary<int, int> m_rcvServerAllBuffNos = new Dictionary<int, int>();
        //缓存已经收到的
        public ConcurrentQueue<int> RcvServerPartBuffNos { get; private set; }

        /// <summary>
        /// 消息回调
        /// </summary>
        private Dictionary<int, Action<ByteBuf>> m_msgEventDic = new Dictionary<int, Action<ByteBuf>>();
        //发送失败回掉
        private Dictionary<int, Action<ByteBuf>> m_msgFaileEventDic = new Dictionary<int, Action<ByteBuf>>();
        public Action OnReconnected;
        /// <summary>
        /// Raised from UpdateTheadEvent when m_reconnectCount equals m_reconnectMaxCount, just
        /// before the count is reset and the connection is exited.
        /// </summary>
        public Action OnReconnectFailed;
        /// <summary>
        /// Raised from UpdateTheadEvent, not from the thread that called DeadLink, after DeadLink
        /// has queued event 0.
        /// </summary>
        public Action OnDeadLink;
        /// <summary>
        /// Set by a subclass to write straight to its transport; passing it to UpdateSendBuff
        /// resends without going back through Send, which would buffer the message a second time.
        /// </summary>
        protected Action<ByteBuf> ReSendSnd;
        public Action<ByteBuf> OnMsgFailed;
        //线程做的事件
        protected HashSet<int> m_theadEvents;

        /// <summary>
        /// Types whose arrival removes every pending send of the same type in UpdateSendBuff,
        /// whatever their sequence number.
        /// </summary>
        private HashSet<int> m_specialMsgs;
        /// <summary>
        /// Types that RunMsgAction hands to AtonceBack instead of the registered callback and the
        /// special-type handling.
        /// </summary>
        private HashSet<int> m_atOnceBackMsgs;


        /// <summary>
        /// Connect sets it and ExitConnect clears it; TcpProxy.ReConnect does nothing while it is
        /// false.
        /// </summary>
        protected bool m_needReconnect = true;//需要重新连接，在主动退出要修改这个标志位。退出游戏掉线后重连的时候会调用

        /// <summary>
        /// Loop flag for the heartbeat thread; once ShutDown clears it the loop ends, and no code
        /// starts the thread again on this instance.
        /// </summary>
        private bool m_runingHeartTime = true;
        //是否暂停心跳，主动退出和异常退出的时候暂停心跳,修改状态为暂停，要恢复心跳的时候（发送消息的时候）
        protected bool m_pauseHeartTime = true;

        //---------------底层唯一的一个心跳线程调用此函数发送心跳---------------
        private void DoHeartTime()
        {
            while (m_runingHeartTime)
            {
                // While paused the thread only sleeps, so neither the timer nor
                // ReceiveHeartTimeMsg runs.
                if (!m_pauseHeartTime)
                {
                    if (m_heartState == HeartTimeState.WaitSending)
                    {
                        // Subtracting 0.03 matches the 30 ms sleep; with an interval of 15 the
                        // heartbeat goes out after about 500 passes, and SendHeartTimeMsg then
                        // switches to WaitReceving with the timer at 0.
                        m_heartTime -= 0.03f;
                        if (m_heartTime <= 0)
                        {
                            SendHeartTimeMsg();
                        }//心跳间隔时间过了
                    }
                    else if (m_heartState == HeartTimeState.WaitReceving)
                    {
                        // Counts up from 0 after a heartbeat is sent; with a timeout of 5,
                        // HeartTimeOut runs after about 167 passes unless a reply has switched the
                        // state back to WaitSending.
                        m_heartTime += 0.03f;
                        if (m_heartTime > m_heartTimeOut)
                        {
                            HeartTimeOut();
                        }//心跳超时
                    }
                    else if (m_heartState == HeartTimeState.WaitingRun)
                    {
                        m_heartTime += 0.03f;
                        if (m_heartTime > m_keyTcpUdpTimeOut)
                        {
                            //心跳超时导致无法启动重连（主要是没收到服务器回推的重连确认）
                            KeyTcpUdpTimeOutHandler();
                        }
                    }
                    // Polled on every unpaused pass whatever the state, so a reply is seen on the
                    // same pass it arrives.
                    ReceiveHeartTimeMsg();//处理收到的心跳
                }
                // The 0.03 steps above assume this 30 ms sleep; changing one without the other
                // changes every heartbeat period.
                Thread.Sleep(30);
            }
        }

        /// <summary>
        /// InitHeartTime is virtual, so a subclass override runs here, before the subclass
        /// constructor body.
        /// </summary>
        public NetProxy()
        {
            //心跳初始化 
            InitHeartTime();
            //TCP
            m_sndBuffs = new List<SendBuff>();
            m_rcvAckBuffNos = new List<int>();
            //接收服务器
            RcvServerPartBuffNos = new ConcurrentQueue<int>();
            m_rcvServerAllBuffNos = new Dictionary<int, int>();

            m_rcvSpecialMsgs = new List<int>();
            //特殊消息
            m_specialMsgs = new HashSet<int>();
            m_theadEvents = new HashSet<int>();
            m_atOnceBackMsgs = new HashSet<int>();
            // Types 1001, 1102 and 1103 start out special; ShutDown clears this set and nothing
            // adds them back.
            AddSpecialMsg(1001);
            AddSpecialMsg(1102);
            AddSpecialMsg(1103);

            // The thread is a background thread, so it does not keep the process alive;
            // m_pauseHeartTime starts true, so it only sleeps until Connect resumes it.
            Thread heartTimeThread = new Thread(new ThreadStart(DoHeartTime)) { IsBackground = true };
            heartTimeThread.Start();
        }



        /// <summary>
        /// 加入消息处理
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="callback"></param>
        public void AddMsgEvent(int msgId, Action<ByteBuf> callback)
        {
            // A second registration for the same id only logs and then replaces the first
            // callback; one callback per id is kept.
            if (m_msgEventDic.ContainsKey(msgId))
            {
                Debug.Log("---------NetProxy [AddMsgEvent] msgId " + msgId + "已存在");
            }

            m_msgEventDic[msgId] = callback;
        }

        public void RemoveMsgEvent(int msgID)
        {
            m_msgEventDic.Remove(msgID);
        }

        //注册发送失败的消息
        public void AddFaileMsgEvent(int msgId, Action<ByteBuf> callback)
        {
            // Unlike AddMsgEvent, a duplicate registration here is rejected and the first callback
            // kept.
            if (m_msgFaileEventDic.ContainsKey(msgId))
            {
                Debug.LogError("---------NetProxy [AddFaileMsgEvent] msgId " + msgId + "已存在");
                return;
            }
            m_msgFaileEventDic.Add(msgId, callback);
        }
        public void RemoveFaileMsgEvent(int msgId)
        {
            m_msgFaileEventDic.Remove(msgId);
        }

        public void AddSpecialMsg(int msgId)
        {
            m_specialMsgs.Add(msgId);
        }

        public void AddAtonceBackMsg(int msgId)
        {
            m_atOnceBackMsgs.Add(msgId);
        }

        /// <summary>
        /// A subclass opens its transport and then calls this to store the target, re-enable
        /// reconnecting, and reset and resume the heartbeat.
        /// </summary>
        public virtual void Connect(string ip, int port, bool isIp)
        {
            m_ip = ip;
            m_port = port;
            m_isIp = isIp;

            m_needReconnect = true;
            // Reset before resuming: ResumeHearTime only changes the state when the heartbeat was
            // paused, so if it was already running InitHeartTime's values are the ones that stay.
            InitHeartTime();
            ResumeHearTime();//启动心跳
        }

        protected virtual void ReConnect()
        {
            ResumeHearTime();
        }

        public virtual void ExitConnect()
        {
            // Does nothing while State is already Eixted; DeadLink sets State to None, so Eixted
            // must be assigned after it.
            if (State != NetInState.Eixted)
            {
                DeadLink();
                State = NetInState.Eixted;
                m_needReconnect = false;
                PauseHeartTime();//主动退出，暂停心跳
            }
        }
        //真正意义上的退出
        public virtual void ShutDown()
        {
            // Pausing first means a pass that starts before the loop flag is seen does no
            // heartbeat work.
            PauseHeartTime();
            //关掉心跳线程
            m_runingHeartTime = false;
            m_rcvSpecialMsgs.Clear();
            m_specialMsgs.Clear();
            m_atOnceBackMsgs.Clear();
        }

        /// <summary>
        /// The base class only records the message for retry; subclasses transmit it and then call
        /// this.
        /// </summary>
        public virtual void Send(ByteBuf buffer, float timeOutResend)
        {
            AddSendBuff(buffer, timeOutResend);//加入发送任务到线程
        }

        protected virtual void OnDataReceive(ByteBuf msg)
        {
            int bufNo = msg.BufNo;            //服务器回推的自身发送消息流水号
            int bufType = msg.BufType;
            int clientBufNo = msg.ClientBufNo;    //需要回推的流水号
            //处理接收服务器
            lock (m_sndBuffs)
            {
            // A positive server sequence number seen before marks a duplicate, and the method
            // returns without running any callback; 0 or negative numbers skip the check.
            if (bufNo > 0)
            {
                if (m_rcvServerAllBuffNos.ContainsKey(bufNo))
                {
                    return;
                }

                // Only the 20 most recent server numbers are kept for the heartbeat report:
                // enqueueing the 21st drops the oldest.
                RcvServerPartBuffNos.Enqueue(msg.BufNo);
                if (RcvServerPartBuffNos.Count > 20)
                {
                    int removeValue;
                    RcvServerPartBuffNos.TryDequeue(out removeValue);
                }
                // The full set remembers every number until DeadLink, ClearSendCache, or
                // UpdateSendBuff's 500-entry cap clears it.
                m_rcvServerAllBuffNos.Add(bufNo, bufNo);
            }

            if (clientBufNo > 0)
            {
                // Recorded under the lock so the next UpdateSendBuff drops the matching pending
                // send.
                m_rcvAckBuffNos.Add(clientBufNo);//记录回推的流水号
            }
            }

            //触发消息回调
            RunMsgAction(msg);
        }

        //触发对应的消息回调
        private void RunMsgAction(ByteBuf msg)
        {
            // Checked first, so a type in both sets is never handled as special and its regular
            // callback never runs.
            if (m_atOnceBackMsgs.Contains(msg.BufType))
            {
                AtonceBack(msg);
                return;
            }
            // Only the type is queued, so UpdateSendBuff removes all pending sends of that type
            // rather than one by number.
            if (m_specialMsgs.Contains(msg.BufType))
            {
                //需要回推的消息流水号
                m_rcvSpecialMsgs.Add(msg.BufType);
            }

            // Messages without a registered callback are dropped; the callback runs on the thread
            // that called OnDataReceive, outside the lock.
            if (m_msgEventDic.ContainsKey(msg.BufType))
            {
                m_msgEventDic[msg.BufType].Invoke(msg);
            }
        }

        private void AtonceBack(ByteBuf msg)
        {
        }

        /// <summary>
        /// Queues event 0 so UpdateTheadEvent raises OnDeadLink, drops State to None, and empties
        /// pending sends, acknowledgements and duplicate filters, so ReSendBuff has nothing to
        /// resend afterward.
        /// </summary>
        protected void DeadLink()
        {
            lock (m_theadEvents)
            {
                // At most one dead-link event is pending however often DeadLink runs before
                // UpdateTheadEvent removes it.
                if (!m_theadEvents.Contains(0))
                {
                    m_theadEvents.Add(0);           //处理DeadLink事件
                }
            }
            State = NetInState.None;//改变为未连接状态,以免出现幽灵消息
            lock (m_sndBuffs)
            {
                m_sndBuffs.Clear();     //清空发送消息列表
                m_rcvAckBuffNos.Clear();//清空需要服务器回复的发送消息流水号
                //清空接收服务器流水号缓存列表
                m_rcvServerAllBuffNos.Clear();
            }

            int removeValue;
            while (RcvServerPartBuffNos.TryDequeue(out removeValue))
            {
                Debug.Log("NetProxy.DeadLink remove RcvServerPartBuffNos " + removeValue);
            }
        }

        /// <summary>
        /// The base default waits in WaitingRun with the timer at 0, so the first limit checked
        /// after resuming is m_keyTcpUdpTimeOut, not a heartbeat send.
        /// </summary>
        protected virtual void InitHeartTime()
        {
            m_heartState = HeartTimeState.WaitingRun;
            m_heartTime = 0;
        }

        /// <summary>
        /// New values only apply when the timer is next loaded; a countdown already running keeps
        /// the old interval.
        /// </summary>
        protected void SetHeartTime(int heartInteval, int heartTimeOut, int keyTcpUdpTimeOut)
        {
            m_heartInterval = heartInteval;
            m_heartTimeOut = heartTimeOut;
            m_keyTcpUdpTimeOut = keyTcpUdpTimeOut;
        }

        /// <summary>
        /// Called from both the heartbeat thread and subclass code; WaitSending loads a countdown
        /// from m_heartInterval, and the other two states count up from 0.
        /// </summary>
        public void SetHearState(HeartTimeState heartState)
        {
            m_heartState = heartState;
            if (m_heartState == HeartTimeState.WaitSending)
            {
                m_heartTime = m_heartInterval;
            }
            else if (m_heartState == HeartTimeState.WaitReceving)
            {
                m_heartTime = 0;
            }
            else if (m_heartState == HeartTimeState.WaitingRun)
            {
                m_heartTime = 0;
            }
        }

        /// <summary>
        /// The base version only switches to WaitReceving; an override sends the actual heartbeat
        /// after calling it.
        /// </summary>
        public virtual void SendHeartTimeMsg()
        {
            SetHearState(HeartTimeState.WaitReceving);
        }

        /// <summary>
        /// Once m_reconnectCount exceeds m_reconnectMaxCount the connection is exited and the
        /// heartbeat paused; in every case the timer then restarts a full WaitSending countdown.
        /// </summary>
        protected virtual void HeartTimeOut()
        {
            if (m_reconnectCount > m_reconnectMaxCount)
            {
                ExitConnect();
                PauseHeartTime();
            }
            SetHearState(HeartTimeState.WaitSending);
        }

        protected virtual void ReceiveHeartTimeMsg()
        {
        }

        /// <summary>
        /// A subclass calls this when a heartbeat reply arrives; restarting the send countdown also
        /// ends the WaitReceving timeout.
        /// </summary>
        protected void OnReceiveHeartTime()
        {
            SetHearState(HeartTimeState.WaitSending);
        }

        protected void PauseHeartTime()
        {
            m_pauseHeartTime = true;
        }

        /// <summary>
        /// Acts only when paused, so calling it while the heartbeat runs leaves the current state
        /// and timer untouched.
        /// </summary>
        protected virtual void ResumeHearTime()
        {
            if (m_pauseHeartTime)
            {
                m_pauseHeartTime = false;
                SetHearState(HeartTimeState.WaitingRun);
            }
        }

        //检查是否发生失败事件
        protected void UpdateTheadEvent()
        {
            // The count must equal the limit exactly; ExitConnect then queues the dead-link event,
            // which the block below raises in this same call.
            if (m_reconnectCount == m_reconnectMaxCount)
            {
                if (OnReconnectFailed != null)
                {
                    OnReconnectFailed();
                }

                m_reconnectCount = 0;
                ExitConnect();
            }

            lock (m_theadEvents)
            {
                if (m_theadEvents.Contains(0))
                {
                    if (OnDeadLink != null)
                    {
                        OnDeadLink();               //发生断线事件
                    }
                    m_theadEvents.Remove(0);
                }
            }
        }

        protected virtual void KeyTcpUdpTimeOutHandler()
        {
            ExitConnect();
        }

        /// <summary>
        /// All three passes run under the lock, so the heartbeat thread and OnDataReceive cannot
        /// change the lists mid-scan.
        /// </summary>
        protected void UpdateSendBuff(float frameDelta, Action<ByteBuf> send)
        {
            lock (m_sndBuffs)
            {
            //删除已收到确认的消息
            if (m_rcvAckBuffNos.Count > 0)
            {
                // Each acknowledged number removes at most one entry, the last match found
                // scanning backward; the list is then emptied, even for numbers that matched
                // nothing.
                for (int i = m_rcvAckBuffNos.Count - 1; i >= 0; i--)
                {
                    int count = m_sndBuffs.Count - 1;
                    int buffNo = m_rcvAckBuffNos[i];
                    for (int j = count; j >= 0; --j)
                    {
                        SendBuff tmp = m_sndBuffs[j];
                        if (tmp.BuffNo == buffNo)
                        {
                            m_sndBuffs.RemoveAt(j);
                            Debug.Log("NetProxy.UpdateSendBuff " + DateTime.Now.ToString("HH:mm:ss") + " 删除已收到回推的消息 流水号 " + tmp.BuffNo + " 消息类型 " + tmp.Data.BufType + " count " + m_sndBuffs.Count);
                            break;
                        }
                    }
                }
                m_rcvAckBuffNos.Clear();
            }

            //删除已收到确认的特殊消息
            if (m_rcvSpecialMsgs.Count > 0)
            {
                // A special type removes every entry of that type, with no break; scanning
                // backward keeps the remaining indexes valid while removing.
                for (int i = m_rcvSpecialMsgs.Count - 1; i >= 0; i--)
                {
                    int count = m_sndBuffs.Count - 1;
                    int type = m_rcvSpecialMsgs[i];
                    for (int j = count; j >= 0; --j)
                    {
                        SendBuff tmp = m_sndBuffs[j];
                        if (tmp.Data.BufType == type)
                        {
                            m_sndBuffs.RemoveAt(j);
                            Debug.Log("NetProxy.UpdateSendBuff " + DateTime.Now.ToString("HH:mm:ss") + " 删除已收到回推的消息 消息号 " + tmp.Data.BufType + " 消息类型 " + tmp.Data.BufType + " count " + m_sndBuffs.Count);
                        }
                    }
                }
                m_rcvSpecialMsgs.Clear();
            }

            //处理超时重发、重发机制要数据有流水号，需要服务端回推流水号
            if (State == NetInState.Runing)
            {
                // Each entry with a positive TimeOut adds frameDelta to its counter and is sent
                // through the delegate again once the counter reaches TimeOut, which then goes
                // back to 0.
                int bufCount = m_sndBuffs.Count;
                for (int i = 0; i < bufCount; ++i)
                {
                    SendBuff sendBuf = m_sndBuffs[i];
                    if (sendBuf.TimeOut > 0)
                    {
                        sendBuf.TimeOutCounter += frameDelta;
                        if (sendBuf.TimeOutCounter >= sendBuf.TimeOut)
                        {
                            Debug.Log("NetProxy.UpdateSendBuff " + DateTime.Now.ToString("HH:mm:ss") + " 超时重发未收到回推的消息 流水号 " + sendBuf.BuffNo + " 消息类型 " + sendBuf.Data.BufType);
                            sendBuf.TimeOutCounter = 0;
                            send(sendBuf.Data);
                        }
                    }
                }

                //如果缓存数量过多，自动清理缓存
                if (m_rcvServerAllBuffNos.Count > 500)
                {
                    m_rcvServerAllBuffNos.Clear();
                }

            }
            }
        }
        /// <summary>
        /// Drops every pending entry of the given type at once, as a special-type acknowledgement
        /// does on the next update.
        /// </summary>
        public void RemoveSendBuff(int msgType)
        {
            lock (m_sndBuffs)
            {
            for (int i = m_sndBuffs.Count - 1; i >= 0; i--)
            {
                SendBuff tmp = m_sndBuffs[i];
                if (tmp.Data.BufType == msgType)
                {
                    m_sndBuffs.RemoveAt(i);
                    Debug.Log("NetProxy.RemoveSendBuff " + DateTime.Now.ToString("HH:mm:ss") + " 删除已收到回推的消息 流水号 " + tmp.BuffNo + " 消息类型 " + tmp.Data.BufType + " count " + m_sndBuffs.Count);
                }
            }
            }
        }


        private void AddSendBuff(ByteBuf bb, float timeOut)
        {

            // A timeOut of 0 or less is never buffered, so such a message is sent once and never
            // retried or resent after reconnect.
            if (timeOut > 0)
            {

                SendBuff sb = new SendBuff();
                sb.BuffNo = bb.BufNo;
                sb.TimeOut = timeOut;
                sb.TimeOutCounter = 0;
                sb.Data = bb;
                lock (m_sndBuffs)
                {
                    m_sndBuffs.Add(sb);//一个消息的存储
                }
                Debug.Log("NetProxy.AddSendBuff " + DateTime.Now.ToString("HH:mm:ss") + "  buffNo " + sb.BuffNo + " buffType " + sb.Data.BufType + " timeOut " + timeOut + " count " + m_sndBuffs.Count);

            }
        }

        //清空发送缓存
        public void ClearSendCache()
        {
            // Empties the same collections as DeadLink, but leaves State and the dead-link event
            // untouched.
            m_sndBuffs.Clear();
            m_rcvServerAllBuffNos.Clear();//清除已经收到的服务器流水号（用于去重，如果不去除去重的话，容易出现过时遗漏）
            m_rcvAckBuffNos.Clear();

            //清除缓存的已经收到的的发送流水号
            int removeValue;
            while (RcvServerPartBuffNos.TryDequeue(out removeValue))
            {
                Debug.Log("NetProxy.DeadLink remove RcvServerPartBuffNos " + removeValue);
            }//重新登录，要清除原来重连号
        }

        /// <summary>
        /// Sends each buffered entry once without removing it or resetting its counter, so entries
        /// stay pending until acknowledged; send is called while the lock is held.
        /// </summary>
        public void ReSendBuff(Action<ByteBuf> send)
        {
            lock (m_sndBuffs)
            {
            int bufCount = m_sndBuffs.Count;
            if (bufCount > 0)
            {
                for (int i = 0; i < bufCount; ++i)
                {
                    SendBuff sendBuf = m_sndBuffs[i];
                    if (sendBuf.TimeOut > 0)
                    {
                        send(sendBuf.Data);
                        Debug.Log("NetProxy.ReSendBuff " + DateTime.Now.ToString("HH:mm:ss") + " 断线重连后重发未收到回推的消息 流水号 " + sendBuf.BuffNo + " 消息类型 " + sendBuf.Data.BufType);
                    }
                }
            }
            }
        }
    }
}
