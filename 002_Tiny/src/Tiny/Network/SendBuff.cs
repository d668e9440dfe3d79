/*
 * Holds one outgoing message with its number and two timeout fields.
 */
using cocosocket4unity;

namespace Tiny.Network
{
	/// <summary>
	/// 等待发送或重发的消息
	/// </summary>
	public class SendBuff
	{
		public int BuffNo;
		public float TimeOut;
		public float TimeOutCounter;
		public ByteBuf Data;
	}
}
