/*
 * Drives game traffic over a KcpSocket. Connect resolves the host when needed, starts the socket
 * and resets the reconnect count. Update then moves received messages to OnDataReceive. Heartbeats
 * reach ReceiveHeartTimeMsg through their own queue. Heartbeat timeouts and sends on a stopped
 * socket trigger limited reconnect attempts that wait for confirmation.
 */
using System.Collections.Generic;
using cocosocket4unity;
using ProtoVO;
using Tiny;
using UnityEngine;
using UnityEngine.Networking;

namespace Tiny.Network
{
	/// <summary>
	///		第五版本使用KCP协议进行UDP通讯实现了UDP的自动重发机制,
	///		重连成功后不能马上发送数据，要等服务器确认通讯session
	///		不确认不要发送数据，否则将断开，从新执行重连并重新确认
	///		服务器流水号必须一致，否则表示服务器是创建了一个新的连接，客户端将重新进行连接
	/// </summary>
	public class UdpProxy : NetProxy
	{
		private string GetIp(string hostName)
		{
			string ipStr = hostName;
			if (!m_isIp)
			{
				// For a host name, DNS is queried with m_ip and the first address returned is
				// used.
				ipStr = System.Net.Dns.GetHostEntry(m_ip).AddressList[0].ToString();
			}
			return ipStr;
		}

		private KcpSocket m_socket;
		LinkedList<ByteBuf> m_receiveList;

		/// <summary>
		/// Starts paused; only Connect and ReConnect clear it, and ExitConnect sets it again.
		/// </summary>
		public bool Pause { get; private set; } = true;

		public UdpProxy()
			: base()
		{
			// Because deadLinkChange is true, the first Connect uses conv 121107 and each
			// reconnect adds one more.
			int kcpConv = 121106;
			m_socket = new KcpSocket(kcpConv, true);
			m_receiveList = new LinkedList<ByteBuf>();

			m_reconnectMaxCount = 6;
			m_reconnectCount = 0;
			SetHeartTime(3, 3, 12);
			// Resends go straight into the socket's send queue.
			ReSendSnd = m_socket.Send;
		}

		/// <summary>
		/// 设置重新链接需要使用的标识
		/// </summary>
		/// <param name="id">账号ID</param>
		/// <param name="key">账号token</param>
		public void SetReconnectedKey(long id, string key)
		{
			m_reconnectConfireId = id;
			m_reconnectConfireKey = key;
		}

		long m_reconnectConfireId = 0;
		string m_reconnectConfireKey;

		/// <summary>
		/// 重新链接服务器标识
		/// </summary>
		bool m_reconnectSuccessed = false;

		public override void Connect(string ip, int port, bool isIp)
		{
			Debug.Log("++++++++++ UdpProxy [Connect] UDP 开始连接 " + ip + " " + port);
			m_ip = ip;
			m_port = port;
			m_isIp = isIp;

			string gameIp = GetIp(m_ip);

			m_socket.Connect(gameIp, port);
			m_reconnectSuccessed = true;
			State = NetInState.Runing;
			m_reconnectCount = 0;
			this.Pause = false;
			base.Connect(ip, port, isIp);
		}

		protected override void ReConnect()
		{
			if (m_needReconnect)
			{
				m_reconnectCount++;
				// With a maximum of 6, counts 1 to 5 reconnect, a count of 6 does nothing, and a
				// count of 7 is set back to 6 and returns, so at most five attempts run before the
				// count is reset.
				if (m_reconnectCount > m_reconnectMaxCount)
				{
					m_reconnectCount = m_reconnectMaxCount;
					return;
				}
				else if (m_reconnectCount < m_reconnectMaxCount)
				{
					Debug.Log("++++++++++ UdpProxy [ReConnect] ReconnectCount " + m_reconnectCount);
					GetIp(m_ip);
					m_socket.Reconnect();
					State = NetInState.WaitRuning;
					this.Pause = false;
					base.ReConnect();
					OnUdpReConneted();
				}
			}
		}

		public override void ExitConnect()
		{
			this.Pause = true;
			m_socket.Stop();
			base.ExitConnect();
		}

		public override void ShutDown()
		{
			ExitConnect();
			base.ShutDown();
		}

		/// <summary>
		/// 发送数据
		/// </summary>
		/// <param name="msg">需要发送的消息</param>
		/// <param name="timeOutResend">重发间隔</param>
		public override void Send(ByteBuf msg, float timeOutResend)
		{
			// When the socket is stopped, the message is not given to Kcp here and a reconnect is
			// tried instead; the message is still passed to base.Send in either case.
			if (!m_socket.Runing)
				ReConnect();
			else
                m_socket.Send(msg);
			
			
			base.Send(msg, timeOutResend);
		}

		/// <summary>
		/// 更新最新的接受markdata BUFF数据流
		/// 需要每帧进行调用
		/// </summary>
		public void Update()
		{
			if (!this.Pause)
			{
				// Takes at most 50 messages per call, so a backlog is spread over later frames.
				m_socket.Receive(50, m_receiveList);
				ByteBuf buff = null;
				while (m_receiveList.Count > 0)
				{
					// Any received message counts as proof of a live link and moves the heartbeat
					// state back to WaitSending.
					State = NetInState.Runing;
					SetHearState(HeartTimeState.WaitSending);
					buff = m_receiveList.First.Value;
					m_receiveList.RemoveFirst();
					OnDataReceive(buff);
				}
				
				if (State== NetInState.Runing)
				{
					// Resends are driven only while the state is Runing, so nothing is resent
					// while waiting for confirmation.
					UpdateSendBuff(Time.deltaTime, ReSendSnd);
				}
				
			}
			// Runs even while paused.
			UpdateTheadEvent();
		}

		public override void SendHeartTimeMsg()
		{
			base.SendHeartTimeMsg();
		}

		protected override void HeartTimeOut()
		{
            if (m_reconnectCount > m_reconnectMaxCount )
            {
                ExitConnect();
            }
            else
            {
                ReConnect();
            }
            base.HeartTimeOut();
		}

		protected override void ReceiveHeartTimeMsg()
		{
			// Takes one heartbeat per call; receiving one resets the reconnect count and picks
			// Runing or WaitConfirm from m_reconnectSuccessed.
			if (m_socket.ReceiveHeart() != null)
			{
				m_reconnectCount = 0;
				OnReceiveHeartTime();
				State = (m_reconnectSuccessed) ? NetInState.Runing : NetInState.WaitConfirm;
			}
		}

		/// <summary>
		/// 当UDP建立新链接 进行确认处理
		/// </summary>
		private void OnUdpReConneted()
		{
			// Only Connect sets this back to true, so heartbeats after a reconnect leave the state
			// at WaitConfirm.
			m_reconnectSuccessed = false;
			Debug.Log("++++++++++ UdpProxy [OnUdpReConneted] UDP 重连握手确认中 confirId " + m_reconnectConfireId
				+ " serverNoCount " + this.RcvServerPartBuffNos.Count);
		}

		/// <summary>
		/// UDP确认重连成功后开始
		/// </summary>
		/// <param name="buff"></param>
		private void OnUdpConfirmSuccessed(ByteBuf buff)
		{
		}
	}
}
