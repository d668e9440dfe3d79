// Stand-in for cocosocket4unity's Kcp and Output (the UDP session layer): each message sent goes
// out as one datagram headed by the session number (conv, big-endian int) on the next Update;
// datagrams of this session that come in are queued whole for Receive. No retransmission or
// reordering (the game sends nothing over UDP; the settings calls are kept).
using System.Collections.Generic;

namespace cocosocket4unity
{
    public abstract class Output
    {
        public abstract void output(ByteBuf msg, Kcp kcp, object user);
    }

    public class Kcp
    {
        private readonly int conv;
        private readonly Output output;
        private readonly object user;
        private readonly Queue<byte[]> sendQueue = new Queue<byte[]>();
        private readonly Queue<byte[]> receiveQueue = new Queue<byte[]>();
        private int interval = 100;
        private int nextUpdate;

        public Kcp(int conv, Output output, object user)
        {
            this.conv = conv;
            this.output = output;
            this.user = user;
        }

        public void NoDelay(int nodelay, int interval, int resend, int nc)
        {
            this.interval = interval;
        }

        // Window, MTU and retransmission time only shape retransmission, which this layer has not.
        public void WndSize(int sndwnd, int rcvwnd)
        {
        }

        public void SetMtu(int mtu)
        {
        }

        public void SetMinRto(int min)
        {
        }

        // Queues the readable bytes of msg for the next Update.
        public int Send(ByteBuf msg)
        {
            byte[] payload = new byte[msg.ReadableBytes()];
            System.Buffer.BlockCopy(msg.GetRaw(), msg.ReaderIndex(), payload, 0, payload.Length);
            sendQueue.Enqueue(payload);
            return 0;
        }

        // Takes a received datagram; one of another session is dropped.
        public int Input(ByteBuf data)
        {
            if (data.ReadableBytes() < 4 || data.ReadInt() != conv)
                return -1;
            byte[] payload = new byte[data.ReadableBytes()];
            System.Buffer.BlockCopy(data.GetRaw(), data.ReaderIndex(), payload, 0, payload.Length);
            receiveQueue.Enqueue(payload);
            return 0;
        }

        public int PeekSize()
        {
            return receiveQueue.Count > 0 ? receiveQueue.Peek().Length : -1;
        }

        // Writes the next received message into buffer and returns its length (-1 when none).
        public int Receive(ByteBuf buffer)
        {
            if (receiveQueue.Count == 0)
                return -1;
            byte[] payload = receiveQueue.Dequeue();
            buffer.WriteBytes(payload);
            return payload.Length;
        }

        public void Update(int current)
        {
            while (sendQueue.Count > 0)
            {
                byte[] payload = sendQueue.Dequeue();
                ByteBuf datagram = new ByteBuf(payload.Length + 4);
                datagram.WriteInt(conv);
                datagram.WriteBytes(payload);
                output.output(datagram, this, user);
            }
        }

        public int Check(int current)
        {
            return sendQueue.Count > 0 ? current : current + interval;
        }

        public int GetNextUpdate()
        {
            return nextUpdate;
        }

        public void SetNextUpdate(int next)
        {
            nextUpdate = next;
        }
    }
}
