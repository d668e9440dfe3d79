/*
 * Base type for a loaded full-screen mediation ad that can be shown. Its playback events are
 * parameterless static handlers, so a subscriber cannot tell which ad instance raised one.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class AbsMediationFullScreenVideoAd : BaseMediationAd
    {
        public static Action MediationFullScreenVideoAd_OnFullVideoAdShow_Interaction;
        public static Action MediationFullScreenVideoAd_OnVideoError_Interaction;
        public static Action MediationFullScreenVideoAd_OnFullVideoAdClick_Interaction;
        public static Action MediationFullScreenVideoAd_OnFullVideoAdClosed_Interaction;
        
        public static Action Android_MediationFullScreenVideoAd_OnVideoComplete_Interaction;
        public static Action Android_MediationFullScreenVideoAd_OnSkippedVideo_Interaction;
        
        public static Action iOS_MediationFullScreenVideoAd_OnVideoWillPresentFullScreenModal_Interaction;

        /// <summary>
        /// Implementations decide what showing does; the editor version does nothing.
        /// </summary>
        public abstract void showFullScreenVideoAd();
    }
}
