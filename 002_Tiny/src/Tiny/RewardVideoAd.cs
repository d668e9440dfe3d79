/*
 * The game's one rewarded video ad, through the publisher SDK's mediation service: loads an ad
 * object, shows it when asked (loading first when none is ready), reports whether the reward was
 * verified when the ad closes, and loads the next one.
 */
using System;
using FenvaDex.Union;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    /// <summary>
    /// Callers use ShowAd and get one callback per show through Close; LoadAd and the SDK callbacks
    /// keep one ad object loaded between shows.
    /// </summary>
    public class RewardVideoAd
    {
        /// <summary>
        /// 是否正在播放广告
        /// </summary>
        public bool isShowingAd;

        /// <summary>
        /// 广告位ID
        /// </summary>
        public string adId = string.Empty;

        private LGAbsRewardVideoAd rewardVideoAd;
        /// <summary>
        /// Set by either the loaded or the cached callback; LoadAd and ReleaseAdObject clear it.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set when ShowAd came before an ad was ready; OnRewardAdLoaded then shows the ad, and
        /// OnLoadError answers the caller with false.
        /// </summary>
        private bool showOnLoaded;
        /// <summary>
        /// Cleared on every ShowAd and set by the verify callback, so a close without verification
        /// reports false.
        /// </summary>
        private bool rewardVerified;
        private string showAdTypeId;
        private Action<bool> closeCallback;

        /// <summary>
        /// 加载广告
        /// </summary>
        public void LoadAd()
        {
            Debug.Log("[RewardVideoAd] 加载广告");
            // isLoaded stays false until the SDK reports the new ad object as loaded or cached.
            isLoaded = false;
            rewardVideoAd = LGSDKAd.MediationAdService.CreateRewardVideoAd();
            rewardVideoAd.OnRewardAdLoaded = OnRewardAdLoaded;
            rewardVideoAd.OnRewardAdCached = OnRewardAdCached;
            rewardVideoAd.OnLoadError = OnLoadError;
            rewardVideoAd.OnAdShow_Interaction = OnAdShow;
            rewardVideoAd.OnRewardAdVerify_Interaction = OnRewardAdVerify;
            rewardVideoAd.OnAdClose_Interaction = OnAdClose;
            rewardVideoAd.OnVideoError_Interaction = OnVideoError;

            LGRewardVideoAdRequestParams requestParams = new LGRewardVideoAdRequestParams();
            requestParams.android_AdId = adId;
            requestParams.ios_AdId = adId;
            requestParams.videoPlayOrientation = LGBaseAdRequestParams.ORIENTATION_VERTICAL;
            rewardVideoAd.LoadRewardAd(requestParams);
        }

        /// <summary>
        /// 播放广告，关闭时回调是否获得奖励
        /// </summary>
        public void ShowAd(string adTypeId, Action<bool> onClose)
        {
            showAdTypeId = adTypeId;
            closeCallback = onClose;
            rewardVerified = false;
            if (!isLoaded)
            {
                showOnLoaded = true;
                // An existing ad object means a load is already under way, so the show waits for
                // it; with none, for example after a load error released it, a new load starts.
                if (rewardVideoAd == null)
                {
                    LoadAd();
                }
                return;
            }

            Show();
        }

        /// <summary>
        /// 释放广告对象
        /// </summary>
        public void ReleaseAdObject()
        {
            if (rewardVideoAd != null)
            {
                rewardVideoAd.Dispose();
                rewardVideoAd = null;
            }

            isLoaded = false;
        }

        public string GetAdId()
        {
            return adId;
        }

        private void Show()
        {
            // Clearing the pending flag stops a later loaded callback from showing the ad a second
            // time.
            showOnLoaded = false;
            isShowingAd = true;
            rewardVideoAd.ShowRewardAd();
        }

        private void OnRewardAdLoaded()
        {
            Debug.Log("[RewardVideoAd] 广告加载成功");
            isLoaded = true;
            if (showOnLoaded)
            {
                Show();
            }
        }

        private void OnRewardAdCached()
        {
            isLoaded = true;
            MonoSingleton<SDKManager>.Instance.OnAdCached();
        }

        private void OnLoadError(int code, string message)
        {
            Debug.LogError("[RewardVideoAd] 广告加载失败 code = " + code + ", message = " + message);
            // The failed object is released, so the next ShowAd starts a fresh load; a pending
            // show is answered with false.
            ReleaseAdObject();
            if (showOnLoaded)
            {
                showOnLoaded = false;
                Close(false);
            }
        }

        private void OnAdShow()
        {
            MonoSingleton<SDKManager>.Instance.AdShowEvent(showAdTypeId);
        }

        private void OnRewardAdVerify(bool verify, float amount, string name)
        {
            Debug.Log("[RewardVideoAd] 激励校验 verify = " + verify);
            rewardVerified = verify;
        }

        private void OnAdClose()
        {
            Debug.Log("[RewardVideoAd] 广告关闭 rewardVerified = " + rewardVerified);
            // The show-end event goes out only for a verified reward.
            if (rewardVerified)
            {
                MonoSingleton<SDKManager>.Instance.AdShowEndEvent(showAdTypeId);
            }

            // The next ad starts loading before the caller's callback runs, so it is on its way by
            // the next ShowAd.
            ReleaseAdObject();
            LoadAd();
            Close(rewardVerified);
        }

        private void OnVideoError()
        {
            Debug.LogError("[RewardVideoAd] 广告播放出错");
            ReleaseAdObject();
            LoadAd();
            Close(false);
        }

        private void Close(bool verified)
        {
            isShowingAd = false;
            // The callback is taken and cleared before it runs, so it fires at most once per
            // ShowAd, and a ShowAd made inside it keeps its own new callback.
            Action<bool> callback = closeCallback;
            closeCallback = null;
            if (callback != null)
            {
                callback(verified);
            }
        }
    }
}
