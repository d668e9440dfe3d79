/*
 * One line of a conversation: the MessageConfig row and whether the writer (tenant) or the player
 * said it.
 */
namespace Tiny
{
    public class SingleMessageInfo
    {
        public int configId;

        public bool isTenant;

        public SingleMessageInfo(int configId, bool isTenant)
        {
            this.configId = configId;
            this.isTenant = isTenant;
        }
    }
}
