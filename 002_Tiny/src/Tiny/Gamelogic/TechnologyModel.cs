/*
 * Sends the technology card requests to the server and computes the hang-up income numbers. The
 * constructor registers the upgrade, hang-up time and hang-up reward responses. The upgrade
 * response refreshes the view for levelCardId, and the time and reward responses set
 * hangupStartTime, which every profit and timer method measures against GameData.LocalTime. Income
 * per minute comes from total card level, a CardHangupConfig band, InitConfig entries and the card
 * buffs summed by TechnologyContext. Elapsed time is capped by InitConfig entry 15 times 60.
 */
using cocosocket4unity;
using ProtoVO;
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Network;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 科技界面模型
    /// </summary>
    public class TechnologyModel : ViewModelBase
    {
        /// <summary>
        /// Start of the current hang-up period, in LocalTime's units. Only server responses set it,
        /// so it stays 0 until the first time or reward reply arrives.
        /// </summary>
        public long hangupStartTime;

        /// <summary>
        /// Stored by ReqCardLevel because the upgrade reply is not read for the card id. With two
        /// requests in flight, the reply refreshes the later id.
        /// </summary>
        public int levelCardId;

        public readonly BindableProperty<List<TechCardInfo>> updateTechnology = new BindableProperty<List<TechCardInfo>>();

        /// <summary>
        /// Looked up on every use, so it always follows the view the context currently holds.
        /// </summary>
        private TechnologyView view { get { return ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>(); } }
        public TechnologyModel()
        {
            NetManager.Instance.AddMsgEvent(ProtoVO.Game.TECH_CARD_LEVEL_UP, new System.Action<ByteBuf>(RespCardLevelUp));
            NetManager.Instance.AddMsgEvent(ProtoVO.Game.TECH_CARDS_HANGUP_TIME, new System.Action<ByteBuf>(RespHangUpTime));
            NetManager.Instance.AddMsgEvent(ProtoVO.Game.TECH_CARDS_HANGUP_REWARD, new System.Action<ByteBuf>(RespHangUpReward));
        }

        #region 卡牌升级
        /// <summary>
        /// 请求升级卡牌
        /// </summary>
        public void ReqCardLevel(int cardId)
        {
            C2STechCardLevelUp req = new C2STechCardLevelUp();
            req.cardId = cardId;
            levelCardId = cardId;

            NetManager.Instance.Send<C2STechCardLevelUp>(ProtoVO.Game.TECH_CARD_LEVEL_UP, 10f, req);
            Debug.LogWarning("请求卡牌升级  " + cardId);
        }


        private void RespCardLevelUp(ByteBuf msg)
        {
            S2CTechCardLevelUp rsp = ProtoUtil.Decode<S2CTechCardLevelUp>(msg);

            // Refreshes the view for the id stored by ReqCardLevel.
            ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>().LevelUpdateCard(levelCardId);
            Debug.LogWarning("返回卡牌升级成功 carId=" + levelCardId);
        }
        #endregion


        #region 卡牌挂机
        /// <summary>
        /// 请求科技卡牌挂机时间
        /// </summary>
        public void ReqHangUpTime()
        {
            C2STechCardHangUpTime req = new C2STechCardHangUpTime();
            NetManager.Instance.Send<C2STechCardHangUpTime>(ProtoVO.Game.TECH_CARDS_HANGUP_TIME, 0, req);
            Debug.LogWarning("请求卡牌挂机时间");
        }

        private void RespHangUpTime(ByteBuf msg)
        {
            S2CTechCardHangUpTime rsp = ProtoUtil.Decode<S2CTechCardHangUpTime>(msg);
            hangupStartTime = rsp.hangupStartTime;
            Debug.LogWarning("返回卡牌挂机时间");
        }

        /// <summary>
        /// 请求科技卡牌挂机奖励
        /// </summary>
        public void ReqHangUpReward(int adId)
        {
            // Local guard matching CountTotalProfit: under 65 units since the hang-up start,
            // nothing is earned and no request is sent. The direct-claim button passes -1, and
            // TechnologyTip passes the ad type id after an ad.
            if (Singleton<GameData>.Instance.LocalTime - hangupStartTime < 65)
            {
                PopupBoxManager.ShowFlutterPopupBox("没有可领取的收益！");
                return;
            }
            C2STechHangUpReward req = new C2STechHangUpReward();
            req.adTypeId = adId;
            NetManager.Instance.Send<C2STechHangUpReward>(ProtoVO.Game.TECH_CARDS_HANGUP_REWARD, 0, req);
            Debug.LogWarning("请求卡牌领取挂机奖励 广告Id=" + adId);
        }

        private void RespHangUpReward(ByteBuf msg)
        {
            S2CTechHangUpReward rsp = ProtoUtil.Decode<S2CTechHangUpReward>(msg);
            // The server's new start time is stored before the tip window refreshes, so the
            // refreshed totals count from it.
            hangupStartTime = rsp.hangupStartTime;

            view.tipWindow.UpdateView();
            if (rsp.rewardInfo != null && rsp.rewardInfo.showItems != null)
            {
                Debug.LogWarning("返回卡牌奖励 rewardInfo Count=" + rsp.rewardInfo.showItems.Count);
            }
            else
            {
                Debug.LogWarning("返回卡牌奖励");
            }

            // The coin effect starts at the tip window's total-profit text, so view.tipWindow is
            // used here directly.
            Singleton<EffectManager>.Instance.GoldFly(view.tipWindow.totalProfitTex.transform.position);
            AudioManager.Instance.PlayEffect("technology_getitem");
        }


        /// <summary>
        /// 计算卡牌总等级
        /// </summary>
        public int CountCardLevels(int type)
        {
            // Type 0 sums the levels of every entry in the card list. Any other type sums only
            // cards whose CardConfig Type matches, skipping negative ids.
            if (type == 0)
            {
                int level = 0;
                List<TechCardInfo> cardInfos = ContextBase<TechnologyContext>.Instance.netCardInfoList;
                for (int i = 0; i < cardInfos.Count; i++)
                {
                    level = level + cardInfos[i].level;
                }
                return level;
            }
            else
            {
                int level = 0;
                List<TechCardInfo> cardInfos = ContextBase<TechnologyContext>.Instance.netCardInfoList;
                for (int i = 0; i < cardInfos.Count; i++)
                {
                    if (cardInfos[i].cardId < 0)
                    {
                        continue;
                    }
                    if (Singleton<ConfigManager>.Instance.Get<CardConfig>(cardInfos[i].cardId).Type.Equals(type))
                    {
                        level = level + cardInfos[i].level;
                    }
                }
                return level;
            }
        }

        /// <summary>
        /// 计算卡牌收益
        /// </summary>
        public int CountProfit()
        {
            string baseVal = Singleton<ConfigManager>.Instance.Get<InitConfig>(17).Value;

            int totalLevel = CountCardLevels(0);

            if (totalLevel <= 0)
            {
                return 0;
            }

            Vector2 val = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.CARD_HANGUP, BuffEffectType.COIN_ADDITION);
            // Picks the CardHangupConfig row whose inclusive MinLevel to MaxLevel band holds the
            // total level.
            int per = Singleton<ConfigManager>.Instance.GetDataList<CardHangupConfig>().Find(p => (totalLevel >= p.MinLevel && totalLevel <= p.MaxLevel)).RewardPer;
            // Per-minute income is (total level × RewardPer + entry 17) scaled by the ratio buff
            // and floored, plus the floored flat buff. With total 12, RewardPer 10, entry 17 at
            // 100 and buff (3, 0.1): 220 × 1.1 = 242, plus 3 gives 245.
            return Mathf.FloorToInt((CountCardLevels(0) * per + int.Parse(baseVal)) * (1 + val.y)) + Mathf.FloorToInt(val.x);
        }

        /// <summary>
        /// 计算卡牌总收益
        /// </summary>
        public int CountTotalProfit()
        {
            long diff = Singleton<GameData>.Instance.LocalTime - hangupStartTime;
            // Under 65 units elapsed counts as nothing earned; ReqHangUpReward and TechnologyTip
            // use the same threshold.
            if (diff < 65)
            {
                Debug.Log("当前卡牌挂机时间 Time(秒)=" + diff + " 持续分钟=" + 0 + " CountProfit(收益)=" + 0);
                return 0;
            }
            // Entry 15 times 60 is the cap on elapsed time.
            int data = int.Parse(Singleton<ConfigManager>.Instance.Get<InitConfig>(15).Value) * 60;
            if (diff >= data)
            {
                diff = data;
            }

            // Only whole minutes count. With 3700 elapsed and entry 15 at 120 (cap 7200), that
            // gives 61 minutes, multiplied by CountProfit.
            int minute = Mathf.FloorToInt(diff / 60);
            int profit = minute * CountProfit();
            Debug.Log("挂机时间 Time(秒)=" + diff + " 持续分钟" + minute + " CountProfit(收益)=" + profit);
            return profit;
        }

        /// <summary>
        /// 计算卡牌总收益百分比
        /// </summary>
        public float CountTotalRewardPer()
        {
            // Uses the same cap as CountTotalProfit and returns the filled fraction, at most 1:
            // 3600 elapsed against a cap of 7200 gives 0.5.
            long maxTime = (long)(float.Parse(Singleton<ConfigManager>.Instance.Get<InitConfig>(15).Value) * 60);
            long diff = Singleton<GameData>.Instance.LocalTime - hangupStartTime;
            if (diff >= maxTime)
            {
                diff = maxTime;
            }
            return (float)diff / maxTime;
        }

        /// <summary>
        /// 是否显示红点
        /// </summary>
        public bool IsShowMaxMoneyRed()
        {
            long diff = Singleton<GameData>.Instance.LocalTime - hangupStartTime;
            InitConfig initconfig = Singleton<ConfigManager>.Instance.Get<InitConfig>(15);
            float baseVal = float.Parse(Singleton<ConfigManager>.Instance.Get<InitConfig>(18).Value, System.Globalization.CultureInfo.InvariantCulture);
            // The threshold is the cap times entry 18. With entry 15 at 120 and entry 18 at 0.8,
            // it is about 120 × 60 × 0.8 = 5760.
            float maxTime = int.Parse(initconfig.Value) * 60 * baseVal;
            if (diff >= maxTime)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
