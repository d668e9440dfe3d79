/*
 * Signals that a share has started, or reports an error code and message.
 */
namespace FenvaDex.Union
{
    public interface ILGHighQualityDouyinShareCallback
    {
        void OnStartShare();

        void OnError(int code, string msg);
    }
}
