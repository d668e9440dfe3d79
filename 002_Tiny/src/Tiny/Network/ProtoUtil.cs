/*
 * Frames protobuf-net payloads into ByteBuf messages and unwraps them again. The socket format
 * puts a 4-byte type and a 2-byte sequence number from one shared static SequenceNo in front of
 * the body. The HTTP format puts a 4-byte type and an 8-byte player id in front instead and
 * carries no sequence number. Both record the type in BufType, and the socket format also sets
 * BufNo, which NetProxy matches against server acknowledgements.
 */
using cocosocket4unity;
using System;
using System.IO;

namespace Tiny.Network
{

    public class ProtoUtil
    {
        //防止序号从0开始及程序重启的序号重复问题
        private static SequenceNo m_sendSequence = new SequenceNo();

        /// <summary>
        /// Example: a 20-byte body gives a 32-byte buffer (4 type + 8 player id + 20); BufNo is
        /// left unset.
        /// </summary>
        private static ByteBuf WriteHttpData(int netType, long playerId, byte[] data)
        {
            int headLen = 4 + 8;//头部长度
            ByteBuf byteBuffer = new ByteBuf(data.Length + headLen);//length是整个数据的长度（头部+主体长度）
            byteBuffer.WriteInt(netType);//协议号
            byteBuffer.WriteLong(playerId);
            byteBuffer.WriteBytes(data);
            byteBuffer.BufType = netType;

            return byteBuffer;
        }


        /// <summary>
        /// 编码，proto数据的编码通用方式
        /// </summary>
        /// <param name="netType"></param>
        /// <param name="data"></param>
        /// <param name="needNum"></param>
        /// <returns></returns>
        private static ByteBuf WriteData(int netType, byte[] data, int needNum = 1)
        {
            // A needNum of 0 or less writes sequence number 0, which no acknowledgement can match
            // because NetProxy only records positive numbers.
            int bufNo = 0;
            if (needNum > 0)
            {
                bufNo = m_sendSequence.GetNew();
            }

            // Example: a 10-byte body gives a 16-byte buffer (4 type + 2 sequence + 10).
            int headLen = 4 + 2 + 0;
            ByteBuf byteBuffer = new ByteBuf(data.Length + headLen);
            byteBuffer.WriteInt(netType);//数据类型
            // The cast to short keeps the value because SequenceNo never returns more than 32767.
            byteBuffer.WriteShort((short)bufNo);//流水号
            byteBuffer.WriteBytes(data);//数据
            byteBuffer.BufType = netType;
            byteBuffer.BufNo = bufNo;//需要回推流水號

            return byteBuffer;
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="netType"></param>
        /// <param name="requestVO"></param>
        /// <param name="needNum"></param>
        /// <returns></returns>
        public static ByteBuf Encode<T>(ProtoVO.Game netType, T requestVO, int needNum = 1)
        {
            return Encode<T>((int)netType, requestVO, needNum);
        }
        /// <summary>
        /// 编码（数组形式）
        /// </summary>
        /// <param name="netType"></param>
        /// <param name="data"></param>
        /// <param name="needNum"></param>
        /// <returns></returns>
        public static ByteBuf Encode(int netType, byte[] data, int needNum = 1)
        {
            return WriteData(netType, data, needNum);
        }
        public static ByteBuf Encode<T>(int netType, T requestVO, int needNum = 1)
        {
            byte[] bytes;
            // Serializes to a MemoryStream, rewinds it and copies the whole stream into an array
            // of its length before framing.
            using (MemoryStream memory = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(memory, requestVO);
                bytes = new byte[memory.Length];
                memory.Position = 0;
                memory.Read(bytes, 0, bytes.Length);
            }
            return WriteData(netType, bytes, needNum);
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="netType"></param>
        /// <param name="requestVO"></param>
        /// <returns></returns>
        public static ByteBuf EncodeHttp<T>(ProtoVO.Game netType, long playerId, T requestVO)
        {
            return EncodeHttp<T>((int)netType, playerId, requestVO);
        }
        /// <summary>
        /// http 编码通过websocket转发给tcp，websocket不需要重连。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="netType"></param>
        /// <param name="playerId"></param>
        /// <param name="requestVO"></param>
        /// <returns></returns>
        public static ByteBuf EncodeHttp<T>(int netType, long playerId, T requestVO)
        {
            byte[] bytes;
            using (MemoryStream memory = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(memory, requestVO);
                bytes = new byte[memory.Length];
                memory.Position = 0;
                memory.Read(bytes, 0, bytes.Length);
            }
            return WriteHttpData(netType, playerId, bytes);
        }
        public static T Decode<T>(ByteBuf buffer)
        {
            // Only the bytes from the reader index onward are copied out of the raw array and
            // deserialized, so any header must already have been read past.
            byte[] bytes = new byte[buffer.ReadableBytes()];
            Array.Copy(buffer.GetRaw(), buffer.ReaderIndex(), bytes, 0, bytes.Length);
            using (MemoryStream memory = new MemoryStream(bytes))
            {
                return ProtoBuf.Serializer.Deserialize<T>(memory);
            }

        }

        /// <summary>
        /// 解码游戏数据
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static byte[] Decode(ByteBuf buffer)
        {
            // Same copy as Decode<T>, but returns the body bytes without deserializing them.
            byte[] bytes = new byte[buffer.ReadableBytes()];
            Array.Copy(buffer.GetRaw(), buffer.ReaderIndex(), bytes, 0, bytes.Length);
            return bytes;
        }
    }

}
