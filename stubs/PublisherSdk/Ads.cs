// Stands in for the publisher SDK's Java side: the mediation ad service and its reward videos. A
// load answers with an ad at once (loaded, then cached). Showing an ad plays it to its end: the
// show is reported at once, and on the next frame the video completes, the reward is verified
// with the reward the request named, and the ad closes. A destroyed ad shows nothing.
using System;
using UnityEngine;

namespace PublisherSdk
{
    public static class AdManager
    {
        private static readonly MediationAdService service = new MediationAdService();

        public static MediationAdService getMediationAdService()
        {
            return service;
        }
    }

    public sealed class MediationAdService
    {
        public void loadRewardVideoAd(Activity activity, RewardVideoAdDto dto, AndroidJavaProxy listener)
        {
            var ad = new RewardVideoAd(dto);
            listener.Invoke("onRewardVideoAdLoad", ad);
            listener.Invoke("onRewardVideoCached", ad);
        }
    }

    public sealed class RewardVideoAdDto
    {
        public Activity context;
        public string codeID;
        public ExpectedImageSize expectedImageSize;
        public bool supDeepLink;
        public int requestAdCount;
        public int videoPlayOrientation;
        public string userID;
        public string rewardName;
        public int rewardAmount;
        public string mediaExtra;
    }

    public sealed class ExpectedImageSize
    {
        public readonly int width;
        public readonly int height;

        public ExpectedImageSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class RewardVideoAd
    {
        private readonly RewardVideoAdDto request;
        private AndroidJavaProxy interactionCallback;
        private bool destroyed;

        public RewardVideoAd(RewardVideoAdDto request)
        {
            this.request = request;
        }

        public void setInteractionCallback(AndroidJavaProxy callback)
        {
            interactionCallback = callback;
        }

        public void showRewardVideoAd(Activity activity)
        {
            if (destroyed || interactionCallback == null)
            {
                return;
            }
            AndroidJavaProxy callback = interactionCallback;
            callback.Invoke("onRewardedAdShow");
            Action<float> playedToEnd = null;
            playedToEnd = deltaTime =>
            {
                Engine.OnFrame -= playedToEnd;
                callback.Invoke("onVideoComplete");
                callback.Invoke("onRewardVerify", true, (float)request.rewardAmount, request.rewardName);
                callback.Invoke("onRewardedAdClosed");
            };
            Engine.OnFrame += playedToEnd;
        }

        public void destroy()
        {
            destroyed = true;
        }
    }
}
