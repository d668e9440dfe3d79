/*
 * Load outcome for express ads: either an error code and message, or the loaded LGExpressAd.
 */
namespace FenvaDex.Union
{
    public interface ILGExpressAdListener
    {
        void OnError(int code, string message);
        void OnExpressAdLoad(LGExpressAd ad);
    }
}
