/*
 * Receives an unread message count on success, or a code and message on failure.
 */
namespace FenvaDex.Union
{
    public interface IFindUnReadMessageCountCallback
    {
        void OnUnreadMessageResult(int unReadMessageCount);

        void OnFail(int code, string msg);
    }
}
