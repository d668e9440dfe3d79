/*
 * Per-ad events for an express ad: render success with its width and height as floats, render
 * failure with a code and message, and show and click.
 */
namespace FenvaDex.Union 
{
    public interface ILGExpressAdInteractionListener
    {
        void OnAdViewRenderSucc(LGExpressAd ad, float width, float height);

        void OnAdViewRenderError(LGExpressAd ad, int code, string message);

        void OnAdShow(LGExpressAd ad);

        void OnAdClicked(LGExpressAd ad);
    }
}
