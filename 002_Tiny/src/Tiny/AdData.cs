/*
 * One ad slot (an AdConfig row): its watches today (the counts the server keeps, in
 * AdManager.AdWatchTimesDic), the reward its popup grants, and for slots with a Duration (minutes)
 * the offer clock: the offer stays valid for Duration, and after a watch or when it runs out the
 * slot waits Duration before the next offer.
 */
using System;
using Tiny.Config;
using Tiny.Utility;

namespace Tiny
{
    public class AdData
    {
        public int typeId;

        public AdConfig config;

        /// <summary>
        /// 奖励道具（限时礼包等弹窗设置）
        /// </summary>
        public int rewardTypeId;

        public int rewardCount;

        /// <summary>
        /// 剩余有效时间（秒）
        /// </summary>
        public float curValidTime;

        /// <summary>
        /// 剩余冷却时间（秒）
        /// </summary>
        private float cdTime;

        public Action<AdData> dataChangeCallback;

        public AdData(int typeId)
        {
            this.typeId = typeId;
            config = ConfigManager.Instance.Get<AdConfig>(typeId);
            curValidTime = config.Duration * 60;
        }

        /// <summary>
        /// 今日已观看次数
        /// </summary>
        public int curShowCount
        {
            get
            {
                int times;
                MonoSingleton<AdManager>.Instance.AdWatchTimesDic.TryGetValue(typeId, out times);
                return times;
            }
        }

        public AdState curState
        {
            get
            {
                if (config.TimesLimit > 0 && curShowCount >= config.TimesLimit)
                {
                    return AdState.DayShowCountFull;
                }

                if (cdTime > 0)
                {
                    return AdState.CD;
                }

                return AdState.CanShow;
            }
        }

        public string GetCDTime()
        {
            return FormatTime(cdTime);
        }

        public string GetValidTime()
        {
            return FormatTime(curValidTime);
        }

        /// <summary>
        /// 走时：有效期结束或冷却结束时切换
        /// </summary>
        public void Tick(float deltaTime)
        {
            if (config.Duration <= 0)
            {
                return;
            }

            if (cdTime > 0)
            {
                cdTime -= deltaTime;
                if (cdTime <= 0)
                {
                    cdTime = 0;
                    curValidTime = config.Duration * 60;
                }
            }
            else
            {
                curValidTime -= deltaTime;
                if (curValidTime <= 0)
                {
                    curValidTime = 0;
                    cdTime = config.Duration * 60;
                }
            }

            DataChange();
        }

        /// <summary>
        /// 看完一次广告
        /// </summary>
        public void OnWatched()
        {
            if (config.Duration > 0)
            {
                curValidTime = 0;
                cdTime = config.Duration * 60;
            }

            DataChange();
        }

        public void DataChange()
        {
            if (dataChangeCallback != null)
            {
                dataChangeCallback(this);
            }
        }

        private static string FormatTime(float seconds)
        {
            int total = (int)Math.Ceiling(seconds);
            return string.Format("{0:D2}:{1:D2}", total / 60, total % 60);
        }
    }
}
