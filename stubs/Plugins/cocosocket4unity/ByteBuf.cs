// Stand-in for cocosocket4unity's ByteBuf: a growable byte array with a reader and a writer index;
// ints, shorts and longs in big-endian (network) byte order. BufType, BufNo, ClientBufNo and
// Failed carry the message header fields the network code reads out of a frame.
using System;

namespace cocosocket4unity
{
    /// <summary>
    /// Writes grow the array to the larger of the size needed and twice the old length; reads throw
    /// IndexOutOfRangeException when too few bytes remain. ReadBigEndian puts the first byte
    /// highest, so ReadShort of 0xFF 0xFE gives 65534, cast to -2.
    /// </summary>
    public class ByteBuf
    {
        private byte[] data;
        private int readerIndex;
        private int writerIndex;

        public int BufType { get; set; }
        public int BufNo { get; set; }
        public int ClientBufNo { get; set; }
        public int Failed { get; set; }

        public ByteBuf(int capacity)
        {
            data = new byte[capacity];
        }

        // Wraps received bytes: all of them are readable.
        public ByteBuf(byte[] content)
        {
            data = content;
            writerIndex = content.Length;
        }

        public byte[] GetRaw()
        {
            return data;
        }

        public int ReaderIndex()
        {
            return readerIndex;
        }

        public int ReadableBytes()
        {
            return writerIndex - readerIndex;
        }

        private void EnsureWritable(int count)
        {
            if (writerIndex + count > data.Length)
                Array.Resize(ref data, Math.Max(writerIndex + count, data.Length * 2));
        }

        private void WriteBigEndian(long value, int size)
        {
            EnsureWritable(size);
            for (int i = size - 1; i >= 0; i--)
                data[writerIndex++] = (byte)(value >> (8 * i));
        }

        private long ReadBigEndian(int size)
        {
            if (ReadableBytes() < size)
                throw new IndexOutOfRangeException("ByteBuf: not enough readable bytes");
            long value = 0;
            for (int i = 0; i < size; i++)
                value = (value << 8) | data[readerIndex++];
            return value;
        }

        public ByteBuf WriteInt(int value)
        {
            WriteBigEndian(value, 4);
            return this;
        }

        public ByteBuf WriteShort(short value)
        {
            WriteBigEndian(value, 2);
            return this;
        }

        public ByteBuf WriteLong(long value)
        {
            WriteBigEndian(value, 8);
            return this;
        }

        public ByteBuf WriteBytes(byte[] src)
        {
            EnsureWritable(src.Length);
            Buffer.BlockCopy(src, 0, data, writerIndex, src.Length);
            writerIndex += src.Length;
            return this;
        }

        public int ReadInt()
        {
            return (int)ReadBigEndian(4);
        }

        public short ReadShort()
        {
            return (short)ReadBigEndian(2);
        }

        public sbyte ReadSbyte()
        {
            return (sbyte)ReadBigEndian(1);
        }
    }
}
