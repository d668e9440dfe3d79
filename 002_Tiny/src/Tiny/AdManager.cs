/*
 * Rewarded ads: one AdData per AdConfig row, today's watch counts as the server sends them,
 * playing an ad through RewardVideoAd and, once it closes watched to its end, saving the count,
 * claiming the popup's reward (or the "get chest" ad's chest) and telling the views
 * (adCloseCallback); plus the ad popups.
 */
using System;
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    /// <summary>
    /// AdData objects live in adDataDic, one per slot. curShowAdData lets only one ad play at a
    /// time, and popups read curPopupBoxAdData.
    /// </summary>
    public class AdManager : MonoSingleton<AdManager>
    {
        /// <summary>
        /// 广告观看次数 key:广告类型 value:次数
        /// </summary>
        public Dictionary<int, int> AdWatchTimesDic = new Dictionary<int, int>();

        /// <summary>
        /// 广告看完关闭的回调
        /// </summary>
        public Action<AdData> adCloseCallback;

        /// <summary>
        /// 当前弹窗的广告数据
        /// </summary>
        public AdData curPopupBoxAdData;

        /// <summary>
        /// 是否因为金钱不足弹出
        /// </summary>
        public bool isMoneyDeficit;

        /// <summary>
        /// Keyed by typeId, so the button, the popups and ShowAd share one AdData, along with its
        /// timers and callbacks.
        /// </summary>
        private Dictionary<int, AdData> adDataDic = new Dictionary<int, AdData>();

        /// <summary>
        /// While this is non-null, further ShowAd calls do nothing; OnRewardVideoClose clears it.
        /// </summary>
        private AdData curShowAdData;

        /// <summary>
        /// The slot ShowVitalityDeficitPopupBox opens.
        /// </summary>
        private const int getVitalityAdId = 6001;

        /// <summary>
        /// AdData objects already handed out are no longer ticked after this. A later CreateAdData
        /// builds a fresh one with a full valid time.
        /// </summary>
        public void Init()
        {
            adDataDic.Clear();
            AdWatchTimesDic.Clear();
            curShowAdData = null;
        }

        /// <summary>
        /// Get-or-create; the AdData constructor reads the AdConfig row.
        /// </summary>
        public AdData CreateAdData(int typeId)
        {
            AdData data;
            if (!adDataDic.TryGetValue(typeId, out data))
            {
                data = new AdData(typeId);
                adDataDic.Add(typeId, data);
            }

            return data;
        }

        public AdData GetAd(int typeId)
        {
            return CreateAdData(typeId);
        }

        /// <summary>
        /// 播放广告
        /// </summary>
        public void ShowAd(int typeId)
        {
            AdData data = CreateAdData(typeId);
            // Checks run in order: daily limit first, then cooldown, then whether another ad is
            // already playing.
            if (data.curState == AdState.DayShowCountFull)
            {
                PopupBoxManager.ShowFlutterPopupBox("今日观看次数已用完");
                return;
            }

            if (data.curState == AdState.CD)
            {
                PopupBoxManager.ShowFlutterPopupBox("请稍后再来");
                return;
            }

            if (curShowAdData != null)
            {
                return;
            }

            Debug.Log("[AdManager] 播放广告 typeId = " + typeId);
            // Set before the SDK call so the close callback finds the slot.
            curShowAdData = data;
            MonoSingleton<SDKManager>.Instance.AdClickEvent(typeId.ToString());
            Singleton<RewardVideoAd>.Instance.ShowAd(typeId.ToString(), OnRewardVideoClose);
        }

        private void OnRewardVideoClose(bool verified)
        {
            // Taken and cleared first, so a repeated close callback does nothing and a new ad can
            // start even after an unfinished one.
            AdData data = curShowAdData;
            curShowAdData = null;
            if (data == null)
            {
                return;
            }

            // An unfinished ad saves no count and grants no reward. OnWatched is skipped, so the
            // timers are untouched.
            if (!verified)
            {
                Debug.Log("[AdManager] 广告未看完 typeId = " + data.typeId);
                PopupBoxManager.ShowFlutterPopupBox("看完广告才能获得奖励");
                return;
            }

            Debug.Log("[AdManager] 广告看完 typeId = " + data.typeId);
            // Sends the local count plus one as the new total. AdWatchTimesDic is not changed
            // here.
            Singleton<GlobalServer>.Instance.Req_C2SAdSaveTimes(data.typeId, data.curShowCount + 1);
            // Only popups that set rewardCount (such as offline earnings or vitality) claim an
            // item.
            if (data.rewardCount > 0)
            {
                Singleton<GlobalServer>.Instance.Req_C2SAdvertisingIncome(data.typeId, data.rewardTypeId, data.rewardCount);
            }

            if (data.typeId == GameConst.AD_GET_CHEST)
            {
                Singleton<ChestManager>.Instance.Req_C2SBoxADGet(data.typeId);
            }

            // OnWatched starts the cooldown for timed slots and fires dataChangeCallback before
            // adCloseCallback runs.
            data.OnWatched();
            if (adCloseCallback != null)
            {
                adCloseCallback(data);
            }
        }

        protected override void UpdatePerSecond()
        {
            base.UpdatePerSecond();
            foreach (AdData data in adDataDic.Values)
            {
                // updatePerSecondFrequency is passed as the elapsed seconds. Slots with no
                // Duration return at once.
                data.Tick(updatePerSecondFrequency);
            }
        }

        /// <summary>
        /// 限时礼包
        /// </summary>
        public void ShowTimeLimitGiftPopupBox(int typeId)
        {
            isMoneyDeficit = false;
            ShowTimeLimitGift(typeId);
        }

        /// <summary>
        /// 金钱不足
        /// </summary>
        public void ShowMoneyDeficitPopupBox()
        {
            isMoneyDeficit = true;
            ShowTimeLimitGift(GameConst.AD_MAIN_GET_RESOURCE);
        }

        /// <summary>
        /// 家博币不足
        /// </summary>
        public void ShowHomeExpoMoneyDeficitPopupBox()
        {
            isMoneyDeficit = true;
            ShowTimeLimitGift(GameConst.AD_HOME_EXPO_ADD_RESOURCE);
        }

        private void ShowTimeLimitGift(int typeId)
        {
            // The popup view reads curPopupBoxAdData, so it is set before Show.
            curPopupBoxAdData = CreateAdData(typeId);
            MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Show<TimeLimitGiftPopupBoxView>();
        }

        /// <summary>
        /// 体力不足
        /// </summary>
        public void ShowVitalityDeficitPopupBox()
        {
            curPopupBoxAdData = CreateAdData(getVitalityAdId);
            // rewardList[0] is taken as the item type and [1] as the count, so the list needs at
            // least two entries.
            curPopupBoxAdData.rewardTypeId = curPopupBoxAdData.config.rewardList[0];
            curPopupBoxAdData.rewardCount = curPopupBoxAdData.config.rewardList[1];
            MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Show<GetVitalityPopupBoxView>();
        }

        /// <summary>
        /// 离线收益：看广告多得 (Reward - 1) 倍
        /// </summary>
        public void ShowOfflineEarningsPopupBox(int rentSum)
        {
            AdPopupBoxView view = ShowAdPopupBox(GameConst.AD_OFFLINE_EARNINGS);
            curPopupBoxAdData.rewardTypeId = (int)BuildItemType.Coin;
            // Reward is a multiplier string. With rentSum 100 and Reward "3", the extra is 100 × 2
            // = 200 coins. A non-numeric Reward makes int.Parse throw.
            curPopupBoxAdData.rewardCount = rentSum * (int.Parse(curPopupBoxAdData.config.Reward) - 1);
            view.UpdateItem(curPopupBoxAdData.rewardTypeId, curPopupBoxAdData.rewardCount);
        }

        public AdPopupBoxView ShowAdPopupBox(int typeId)
        {
            // Set before UpdateSelf, so the view shows this slot.
            curPopupBoxAdData = CreateAdData(typeId);
            AdPopupBoxView view = MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Show<AdPopupBoxView>();
            view.UpdateSelf();
            return view;
        }
    }
}
