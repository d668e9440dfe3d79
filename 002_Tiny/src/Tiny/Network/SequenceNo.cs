/*
 * Hands out sequence numbers 1 through 32767, which fit a signed 16-bit field; the call after
 * 32767 resets the counter and returns 1.
 */
namespace Tiny.Network
{
    /// <summary>
    /// 返回网络序列号，防止一直增长
    /// </summary>
    public class SequenceNo
    {
        private int sequenceId;

        private readonly int IDMAX = 32767;

        public SequenceNo()
        {
            reset();
        }

        private void reset()
        {
            sequenceId = 0;
        }

        public int GetNew()
        {
            if (sequenceId >= IDMAX)
            {
                reset();
            }
            sequenceId++;
            return sequenceId;
        }
    }
}
