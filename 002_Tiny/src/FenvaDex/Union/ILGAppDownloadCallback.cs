/*
 * Reports app download states. The active, paused and failed events carry total and current byte
 * counts, the finished event carries only the total, and the installed event carries neither.
 */
namespace FenvaDex.Union
{
    public interface ILGAppDownloadCallback
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }
}
