/*
 * Playback and display events for one full-screen video ad. All of them are parameterless except
 * render failure, which carries a code and message, so a receiver must track for itself which ad
 * an event belongs to.
 */
namespace FenvaDex.Union
{
    public interface ILGFullScreenVideoAdInteractionCallback
    {
        /// <summary>
        /// 视频播放完毕
        /// </summary>
        void OnVideoComplete();

        /// <summary>
        /// 视频播放出错
        /// </summary>
        void OnVideoError();

        /// <summary>
        /// 视频命中playable效果，剩余秒数 点击跳过后回调
        /// </summary>
        void OnSkippedVideo();

        /// <summary>
        /// 渲染成功回调 开发者需要在此回调后调用 showFullScreenVideoAd
        /// </summary>
        void OnViewRenderSucc();

        /// <summary>
        /// 渲染失败回调
        /// </summary>
        /// <param name="code"></param>
        /// <param name="message"></param>
        void OnViewRenderFail(int code, string message);

        /// <summary>
        /// the video ad have showed to user.
        /// </summary>
        void OnAdShow();

        /// <summary>
        /// the video ad have clicked by user.
        /// </summary>
        void OnAdVideoBarClick();

        /// <summary>
        /// the video ad was dismissed by user.
        /// </summary>
        void OnAdClose();
    }

}
