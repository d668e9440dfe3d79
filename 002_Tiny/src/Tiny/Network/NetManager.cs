/**
 * @file NetManager.cs
 * @brief UDP网络封装层接收发送数接口
 * @date 2018年9月5日
 */
using UnityEngine;
using System. Collections;
using System.Collections.Generic;
using cocosocket4unity;
using System;
using ProtoVO;

namespace Tiny.Network
{
	/// <summary>
	/// udp管理器
	/// 提供网络的连接的方法 回调 以及数据的接受和发送
	/// 自动进行心跳处理
	/// 接受方法：
	/// 在NetManager管理类里使用AddNetEvent()建立回调
	/// 只接受第一个数据包
	/// 发送方法：
	/// 使用ProtoUtil.Encode进行编码和使用Send发送消息
	/// </summary>
	public class NetManager : Singleton<NetManager>
	{
		public Action<int> OnServerKillPlayerOnlined;

        public TcpProxy Tcp { get => m_tcpProxy; }
		public UdpProxy Udp { get => m_udpProxy; }
		public HttpProxy Http { get => m_httpProxy; }

		private readonly TcpProxy m_tcpProxy = new TcpProxy();
		private readonly UdpProxy m_udpProxy = new UdpProxy();
		private HttpProxy m_httpProxy = new HttpProxy();

        private bool IsTcpMsg(int msgId)
        {
			return msgId < 9000;
		}

		#region event

		/// <summary>
		/// 建立接受消息回调通知事件
		/// </summary>
		/// <param name="msgId">消息类型</param>
		/// <param name="callback">数据回调接口</param>
		public void AddMsgEvent(ProtoVO.Game msgId, Action<ByteBuf> callback)
		{
			AddMsgEvent((int)msgId, callback);
		}

		public void AddMsgEvent(int msgId, Action<ByteBuf> callback)
		{
			if (IsTcpMsg(msgId))
			{
				m_tcpProxy.AddMsgEvent(msgId, callback);
			}
			else
			{
				m_udpProxy.AddMsgEvent(msgId, callback);
			}
		}

		/// <summary>
		/// 移除指定消息接受的监听
		/// </summary>
		/// <param name="msgId">消息类型</param>
		public void RemoveMsgEvent(ProtoVO.Game msgId)
		{
			RemoveMsgEvent((int)msgId);
		}

		/// <summary>
		/// 移除指定消息接受的监听
		/// </summary>
		/// <param name="msgId">消息类型</param>
		public void RemoveMsgEvent(int msgId)
		{
			if (IsTcpMsg(msgId))
			{
				m_tcpProxy.RemoveMsgEvent(msgId);
			}
			else
			{
				m_udpProxy.RemoveMsgEvent(msgId);
			}
		}

		/// <summary>
		/// 添加失败的消息类型
		/// </summary>
		/// <param name="msgId"></param>
		/// <param name="callback"></param>
		public void AddFaileMsgEvent(ProtoVO.Game msgId, Action<ByteBuf> callback)
		{
			int id = (int)msgId;
			if (IsTcpMsg(id))
			{
				m_tcpProxy.AddFaileMsgEvent(id, callback);
			}
			else
			{
				m_udpProxy.AddFaileMsgEvent(id, callback);
			}
		}

		/// <summary>
		/// 移除失败
		/// </summary>
		/// <param name="msgId"></param>
		public void RemoveFaileMsgEvent(ProtoVO.Game msgId)
		{
			int id = (int)msgId;

			if (IsTcpMsg(id))
			{
				m_tcpProxy.RemoveFaileMsgEvent(id);
			}
			else
			{
				m_udpProxy.RemoveFaileMsgEvent(id);
			}
		}

		#endregion

		/// <summary>
		/// 域名是否为ip
		/// </summary>
		public bool IsIp(string hostName)
		{
			string[] c_ipArray = hostName.Split('.');
			if (c_ipArray.Length != 4)
			{
				return false;
			}
			else
			{
				string c_end = c_ipArray[3];
				char[] c_num = new char[c_end.Length];
				c_num = c_end.ToCharArray();
				for (int i = 0; i < c_num.Length; i++)
				{
					if (c_num[i] < '0' || c_num[i] > '9')
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// 连接服务器
		/// 
		/// </summary>
		/// <param name="socketType">连接类型</param>
		/// <param name="ip">连接服务器IP</param>
		/// <param name="port">连接服务器端口</param>
		/// <param name="isIp">服务器地址是否IP地址，否这是域名（域名将进行转换）</param>
		public void Connect(NetSocketType socketType, string ip, int port, bool isIp)
		{
			if (socketType == NetSocketType.Tcp)
				m_tcpProxy.Connect(ip, port, isIp);
			else if (socketType == NetSocketType.Udp)
				m_udpProxy.Connect(ip, port, isIp);
		}

		/// <summary>
		/// 断开指定连接
		/// </summary>
		/// <param name="socketType"></param>
		public void ExitConnect(NetSocketType socketType)
		{
			if (socketType == NetSocketType.Tcp)
				m_tcpProxy.ExitConnect();
			else if (socketType == NetSocketType.Udp)
				m_udpProxy.ExitConnect();
		}

		/// <summary>
		/// 断开所有连接
		/// </summary>
		public void ShutDown()
		{
			m_tcpProxy.ShutDown();
			m_udpProxy.ShutDown();
		}
		
		/// <summary>
		/// 发送使用protobuf编码的netVO结构数据 
		/// Protobuf编码使用ProtoUtil.Encode
		/// </summary>
		/// <param name="timeOutResend">消息超时重发时间0则不进行重发</param>
		/// <param name="msg">编码消息内容</param>
		private void Send(ByteBuf msg, float timeOutResend)
		{
			if (IsTcpMsg(msg.BufType)) {
				m_tcpProxy.Send(msg, timeOutResend);
            } else {
				m_udpProxy.Send(msg, timeOutResend);
			}
		}

		/// <summary>
		/// 使用ProtoUtil.Encode对netVO编码后发送，泛型T代表netVO传入的类型
		/// </summary>
		public void Send<T>(ProtoVO.Game netType, float timeOutResend, T requestVO)
		{
			ByteBuf buff = ProtoUtil.Encode(netType, requestVO, 1);
			Send(buff, timeOutResend);
		}

		/// <summary>
		/// 使用ProtoUtil.Encode对netVO编码后发送，泛型T代表netVO传入的类型
		/// </summary>
		public void Send<T>(int netType, float timeOutResend, T requestVO)
		{
			ByteBuf buff = ProtoUtil.Encode(netType, requestVO, 1);
			Send(buff, timeOutResend);
		}

		public void Send(ProtoVO.Game netType, float timeOutResend, byte [] data)
        {
			ByteBuf buff = ProtoUtil.Encode(netType, data, 1);
			Send(buff, timeOutResend);
		}

		public void Send(int netType, float timeOutResend, byte[] data)
		{
			ByteBuf buff = ProtoUtil.Encode(netType, data, 1);
			Send(buff, timeOutResend);
		}

		/// <summary>
		/// Post连接 处理cookie问题
		/// </summary>
		/// <param name="url"></param>
		/// <param name="buff"></param>
		/// <param name="callback"></param>
		public void Post(string url, ByteBuf buff, Action<ByteBuf> callback)
		{
			m_httpProxy.Post(url, buff,callback);
		}
		/// <summary>
		/// Post连接 处理cookie问题
		/// </summary>
		/// <param name="url"></param>
		/// <param name="keyValue"></param>
		/// <param name="callback"></param>
		public void Post(string url, Dictionary<string, string> keyValue, Action<string> callback)
		{
			m_httpProxy.Post(url, keyValue, callback);
		}
		/// <summary>
		/// Post连接 处理cookie问题
		/// </summary>
		/// <param name="url"></param>
		/// <param name="jsonKey"></param>
		/// <param name="jsonValue"></param>
		/// <param name="callback"></param>
		public void Post(string url, string jsonKey, Dictionary<string, string> jsonValue, Action<string> callback)
		{
			m_httpProxy.Post(url, jsonKey, jsonValue, callback);
		}

		/// <summary>
		/// 发送Get请求
		/// </summary>
		/// <param name="url">发送连接</param>
		/// <param name="callback">请求回调</param>
		public void Get(string url, Action<string> callback)
		{
			m_httpProxy.Get(url, callback);
		}

		/// <summary>
		/// 发送Get请求
		/// </summary>
		/// <param name="url">发送连接</param>
		/// <param name="callback">请求回调</param>
		public void Get(string url, Action<ByteBuf> callback)
		{
			m_httpProxy.Get(url, callback);
		}

		/// <summary>
		/// 更新最新的接受markdata数据流
		/// 需要每帧进行调用
		/// </summary>
		public void Update()
		{
			m_tcpProxy.Update();
			m_udpProxy.Update();
		}
	}
}
