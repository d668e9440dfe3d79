/*
 * Customer-service chat contract: open the chat, query the unread message count once, or start and
 * stop repeated unread-count polling.
 */
namespace FenvaDex.Union
{
    public interface ICustomerSystemService
    {
        void OpenCustomerSystem(IOpenCustomerSystemCallback callback);

        void FindUnReadMessageCount(IFindUnReadMessageCountCallback findUnReadMessageCountCallback);

        void StartPollingUnreadMessageCount(IFindUnReadMessageCountCallback findUnReadMessageCountCallback);

        void StopPolling();

        /// <summary>
        /// The interval is passed as a long.
        /// </summary>
        void SetPollingUnreadMessageIntervalSecond(long intervalSecond);
    }
}
