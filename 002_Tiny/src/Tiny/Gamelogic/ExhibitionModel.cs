/*
 * Keeps the client's copy of the pavilion list and the last charge time, and turns them into
 * idle-income figures and red-dot flags. The constructor registers three network responses. Each
 * request method sends a message, and its matching handler overwrites pavilionDatas and/or
 * lastChargeTime from the server, then refreshes the view and dispatches the red-dot signal. The
 * reward and red-dot methods read that shared state together with the technology buff, comfort
 * attribute 77001 and PavilionHomeConfig rows. Their results are therefore only as current as the
 * last response handled.
 */
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Network;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
namespace Tiny.Gamelogic
{
    public class ExhibitionModel : ViewModelBase
    {
        /// <summary>
        /// Fetched from ExhibitionContext on every access rather than cached; it can be null, which
        /// RespPavilionList checks before use.
        /// </summary>
        ExhibitionView view { get { return ContextBase<ExhibitionContext>.Instance.GetView<ExhibitionView>(); } }
        InitConfig initCycleConfig { get { return Tiny.Config.ConfigManager.Instance.Get<InitConfig>(19); } }

        /// <summary>
        /// Replaced wholesale by each list or reward response (Clear then AddRange), never merged,
        /// so it mirrors the latest server list.
        /// </summary>
        List<ProtoVO.PavilionData> pavilionDatas = new List<ProtoVO.PavilionData>();
        /// <summary>
        /// Set only from server responses; every elapsed-time check subtracts it from
        /// GameData.LocalTime.
        /// </summary>
        public long lastChargeTime;

        public ExhibitionModel()
        {
            // The handlers are registered once, when the model is constructed, so responses are
            // routed here for the model's whole lifetime.
            NetManager.Instance.AddMsgEvent(ProtoVO.Game.PAVILION_LIST, RespPavilionList);
            NetManager.Instance.AddMsgEvent(ProtoVO.Game.PAVILION_REWARDS, RespPavilionRewards);
            NetManager.Instance.AddMsgEvent(ProtoVO.Game.PAVILION_TICKETS_CHARGE, RespPavilionTicketsCharge);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }


        /// <summary>
        /// 首占第一个位置场馆状态
        /// </summary>
        /// <returns></returns>
        public int HomeState()
        {
            List<Tiny.Config.PavilionConfig> cfgs = ConfigManager.Instance.GetDataList<Tiny.Config.PavilionConfig>();
            // Takes the first config row with ChallengeType 2, then the first pavilion entry whose
            // id equals that row's TypeId, and returns that entry's state.
            Tiny.Config.PavilionConfig homeCfg= cfgs.Find(x => x.ChallengeType.Equals(2));
            return pavilionDatas.Find(x => x.id.Equals(homeCfg.TypeId)).state;
        }


        /// <summary>
        /// 首占第一个位置场馆1秒收入
        /// </summary>
        /// <returns></returns>
        public int CountReward()
        {
            //科技加成
            Vector2 buffValue = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.DECORATION_HANGUP, BuffEffectType.COIN_ADDITION, -1);
            //舒适度系数
            int x = Mathf.FloorToInt(MonoSingleton<BuildModel>.Instance.GetAttribute(77001).totalComfort / 100f) * 100;
            //收入= 【(x*0.005)+15】*（1+科技显示系数）+加科技挂机固定收益
            if (x < 100)
            {
                // Comfort was already rounded down to a multiple of 100, so only a value of 0 or
                // less reaches this branch, and it always uses the first PavilionHomeConfig row.
                Tiny.Config.PavilionHomeConfig pavilionHomeCfg = ConfigManager.Instance.GetDataList<Tiny.Config.PavilionHomeConfig>()[0];
                return Mathf.FloorToInt(((int)(x * pavilionHomeCfg.IdleRewardCon1 / 10000F) + pavilionHomeCfg.IdleRewardCon2) * (1+ buffValue.y))+ Mathf.FloorToInt(buffValue.x);
            }
            else
            {
                //获得指定区间的配置表 如果找不到 则给与最大配置表
                List<PavilionHomeConfig> cfgs = ConfigManager.Instance.GetDataList<PavilionHomeConfig>();
                // Example: totalComfort 345 gives 3.45, floored to 3, times 100 is 300, so the row
                // keyed 300 is used; if no such row exists, the last row in the list is used
                // instead.
                PavilionHomeConfig idleConfig = ConfigManager.Instance.Get<PavilionHomeConfig>(x);
                if (idleConfig == null)
                    idleConfig = cfgs[cfgs.Count - 1];
                // x*IdleRewardCon1/10000 is truncated to an int before IdleRewardCon2 is added.
                // The sum is scaled by (1 + buff.y) and floored, and the flat buff.x is added
                // after flooring.
                return Mathf.FloorToInt(((int)(x * idleConfig.IdleRewardCon1 / 10000F) + idleConfig.IdleRewardCon2)* (1 + buffValue.y)) + Mathf.FloorToInt(buffValue.x);
            }
        }

        /// <summary>
        /// 领取最大时长奖励
        /// </summary>
        /// <returns></returns>
        public int CountTotalReward()
        {
            // Elapsed time since the last charge, in the same units as LocalTime.
            long timer = Singleton<GameData>.Instance.LocalTime- lastChargeTime;
            // Caps elapsed time at config 19's value times 60. Example: a value of "120" caps it
            // at 7200.
            if (timer >= int.Parse(initCycleConfig.Value)*60)
            {
                timer= int.Parse(initCycleConfig.Value) * 60;
            }

            // Elapsed time of 60 or less counts as nothing. 61 to 119 counts as one whole minute,
            // because the formulas below floor timer/60.
            if (timer <= 60)
            {
                timer = 0; //不足1分钟 不记入挂机时间
            }

            int perReward = 0;
            // Sums the per-config IdleReward of every pavilion in state 5. With none, perReward
            // stays 0 and only the buff terms can give income.
            for (int i = 0; i < pavilionDatas.Count; i++)
            {
                int state = pavilionDatas[i].state;
                if (state.Equals(5))
                {
                    Tiny.Config.PavilionConfig cfg = ConfigManager.Instance.Get<Tiny.Config.PavilionConfig>(pavilionDatas[i].id);
                    perReward += cfg.IdleReward;
                }
            }
            //科技加成
            Vector2 buffValue = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.DECORATION_HANGUP, BuffEffectType.COIN_ADDITION, -1);
            // When the home pavilion is in state 5, a comfort-based fixed reward is added to
            // perReward before multiplying by whole minutes.
            if (HomeState() == 5)
            {
                // Unlike CountReward, comfort is not rounded here; only the config key below is
                // rounded.
                int x = Mathf.FloorToInt(MonoSingleton<BuildModel>.Instance.GetAttribute(77001).totalComfort);
                //舒适度系数
                if (x < 100)
                {
                    PavilionHomeConfig pavilionHomeCfg = ConfigManager.Instance.GetDataList<Tiny.Config.PavilionHomeConfig>()[0];
                    int fixedReward = (int)(x * pavilionHomeCfg.IdleRewardCon1 / 10000F) + pavilionHomeCfg.IdleRewardCon2;
                    //收入1 = 每秒收入* 上线时长 *（1 + 科技显示系数）,（用于首页场馆收益）
                    int profit1 = Mathf.FloorToInt(Mathf.FloorToInt(timer / 60F) * (perReward + fixedReward) * (1 + buffValue.y)) + Mathf.FloorToInt(buffValue.x);
                    return profit1;
                }
                else
                {
                    //获得指定区间的配置表 如果找不到 则给与最大配置表
                    List<PavilionHomeConfig> cfgs = ConfigManager.Instance.GetDataList<PavilionHomeConfig>();
                    // Example: comfort 345 looks up the row keyed 300, but the fixed reward below
                    // still uses 345. With IdleRewardCon1 = 50, 345*50/10000 = 1.725 truncates to
                    // 1.
                    int idleMaxConfigKey = (int)(Mathf.FloorToInt(x / 100f) * 100);
                    PavilionHomeConfig idleConfig = ConfigManager.Instance.Get<PavilionHomeConfig>(idleMaxConfigKey);
                    if (idleConfig == null)
                        idleConfig = cfgs[cfgs.Count - 1];
                    int fixedReward = (int)(x * idleConfig.IdleRewardCon1 / 10000F) + idleConfig.IdleRewardCon2;
                    //收入1 = 每秒收入* 上线时长 *（1 + 科技显示系数）,（用于首页场馆收益）
                    int profit1 = Mathf.FloorToInt(Mathf.FloorToInt(timer / 60F) * (perReward + fixedReward) * (1 + buffValue.y)) + Mathf.FloorToInt(buffValue.x);
                    return profit1;
                }
            }
            else
            {
                //收入2 = 每秒收入*上线时长*（1+科技显示系数）
                int profit2 = Mathf.FloorToInt(Mathf.FloorToInt(timer / 60F) * perReward * (1 + buffValue.y)) + Mathf.FloorToInt(buffValue.x);

                // Only the non-home branch logs its elapsed seconds, minutes and result.
                Debug.Log("挂机时间 Time(秒)=" + timer + " 持续分钟" + Mathf.FloorToInt(timer / 60F) + " CountProfit(收益)=" + profit2);
                return profit2;
            }
        }

        /// <summary>
        /// 以上线时间相比 百分比
        /// </summary>
        /// <returns></returns>
        public float CountTotalRewardPer()
        {
            // Example: config 19 = "120" gives maxTime 7200; 3600 elapsed returns 0.5. The elapsed
            // time is capped, so the result does not exceed 1.
            int maxTime = Mathf.FloorToInt(int.Parse(ConfigManager.Instance.Get<InitConfig>(19).Value)*60);
            long timer = Singleton<GameData>.Instance.LocalTime - lastChargeTime;
            if (timer >= maxTime)
            {
                timer = maxTime;
            }
            return (float)timer / (float)maxTime;
        }
        public bool IsShowRed()
        {
            //没有激活任何展馆时 不弹红点
            if (ActivePavilionCount()==0)
                return false;

            // Parsed with the invariant culture so a decimal point is read the same on every
            // device locale. Example: "0.8" with maxTime 120 means more than 5760 elapsed turns
            // the dot on.
            float showPer = float.Parse(ConfigManager.Instance.Get<InitConfig>(18).Value, System.Globalization.CultureInfo.InvariantCulture);
            int maxTime = int.Parse(ConfigManager.Instance.Get<InitConfig>(19).Value);
            if (Singleton<GameData>.Instance.LocalTime - lastChargeTime > (maxTime*60 * showPer))
            {
                return true;
            }
            // Independently of time, any pavilion in state 3 or 4 also turns the dot on.
            if(pavilionDatas.Find(x => x.state.Equals(3)||x.state.Equals(4))!=null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike IsShowRed, this requires at least one pavilion in state 5 and ignores states 3
        /// and 4.
        /// </summary>
        public bool IsMaxMoneyShowRed()
        {
            //没有激活任何展馆时 不弹红点
            if (CompletePavilionCount() == 0)
                return false;

            float showPer = float.Parse(ConfigManager.Instance.Get<InitConfig>(18).Value, System.Globalization.CultureInfo.InvariantCulture);
            int maxTime = int.Parse(ConfigManager.Instance.Get<InitConfig>(19).Value)*60;
            // The threshold is floored to a whole number. Example: 7200 * 0.8 = 5760, and elapsed
            // time must be strictly greater.
            int triggerTime = Mathf.FloorToInt(maxTime * showPer);

            if (Singleton<GameData>.Instance.LocalTime - lastChargeTime > triggerTime)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 已激活的场馆数
        /// </summary>
        /// <returns></returns>
        public int ActivePavilionCount()
        {
            // Counts entries in state 3, 4 or 5; IsShowRed uses this as its gate.
            return pavilionDatas.FindAll(x =>x.state.Equals(3)|| x.state.Equals(4) || x.state.Equals(5)).Count;
        }

        /// <summary>
        /// 已完成的场馆数
        /// </summary>
        /// <returns></returns>
        public int CompletePavilionCount()
        {
            // Counts only state 5; IsMaxMoneyShowRed uses this as its gate.
            return pavilionDatas.FindAll(x => x.state.Equals(5)).Count;
        }


        /// <summary>
        /// 请求所有展馆列表
        /// </summary>
        public void ReqPavilionList()
        {
            ProtoVO.C2SPavilionList req = new ProtoVO.C2SPavilionList();
            // The reply arrives in RespPavilionList, which replaces all local pavilion state.
            NetManager.Instance.Send(ProtoVO.Game.PAVILION_LIST, 0f, req);
            Debug.LogWarning("请求所有展馆列表!");
        }
        void RespPavilionList(cocosocket4unity.ByteBuf msg)
        {

            ProtoVO.S2CPavilionList resp = ProtoUtil.Decode<ProtoVO.S2CPavilionList>(msg);
            // Replaces the list rather than merging, so pavilions missing from the response
            // disappear locally.
            pavilionDatas.Clear();
            pavilionDatas.AddRange(resp.pavilionList);
            lastChargeTime = resp.chargeTime;
            // The view is only refreshed while its object is active, but the red-dot signal below
            // fires either way.
            if (view != null && view.gameObject.activeSelf)
            {
                view?.SetAllReward();
                view?.UpdateView(pavilionDatas);
            }
            // The red-dot state is re-evaluated after the list and charge time have been replaced,
            // so it reflects the new data.
            ExhibitionContext.showRedSignal.Dispatch(IsShowRed());
            Debug.LogWarning("返回所有展馆列表! Count=" + pavilionDatas.Count+ "  chargeTime="+ resp.chargeTime);
        }

        /// <summary>
        /// 领取展馆累计收益 
        /// </summary>
        public void ReqPavilionRewards(int id)
        {
            ProtoVO.C2SPavilionRewards req = new ProtoVO.C2SPavilionRewards();
            req.id = id;
            NetManager.Instance.Send(ProtoVO.Game.PAVILION_REWARDS, 0f, req);
            Debug.LogWarning("请求展馆奖励 id=" + id);
        }
        void RespPavilionRewards(cocosocket4unity.ByteBuf msg)
        {
            ProtoVO.S2CPavilionRewards resp = ProtoUtil.Decode<ProtoVO.S2CPavilionRewards>(msg);
            // A result of 1 returns before any state changes, leaving the list and charge time as
            // they were.
            if(resp.resultData.result== 1)
            {
                Debug.LogWarning("阶段激活失败");
                return;
            }
            lastChargeTime = resp.chargeTime;
            pavilionDatas.Clear();
            pavilionDatas.AddRange(resp.pavilionList);
            view.UpdateView(resp.pavilionList);

            // The coin effect starts at the reward texture of the item whose id the response
            // returns.
            ExhibitionView.Exhibition item = view.GetExhibitionItem(resp.id);
            EffectManager.Instance.GoldFly(item.rewardTex.transform.position);

            TaskSignal.ApplyTaskSignal.Dispatch();

            ExhibitionContext.showRedSignal.Dispatch(IsShowRed());
            Debug.LogWarning("返回展馆奖励!");
            AudioManager.Instance.PlayEffect("zt_finish");

        }

        /// <summary>
        /// 请求收取所有的收益
        /// </summary>
        /// <param name="adTypeId"></param>
        public void ReqPavilionTicketsCharge(int adTypeId = -1)
        {
            ProtoVO.C2SPavilionTicketsCharge req = new ProtoVO.C2SPavilionTicketsCharge();
            //首页展馆处于激活状态 添加舒适度参与 加钱
            if (HomeState() == 5)
            {
                req.comfortVal = Mathf.FloorToInt(MonoSingleton<BuildModel>.Instance.GetAttribute(77001).totalComfort);
            }
            else
            {
                req.comfortVal = 0;
            }

            // Computed from the current lastChargeTime and pavilionDatas just before sending; the
            // response then resets lastChargeTime.
            req.clientReward = CountTotalReward();
            req.adTypeId = adTypeId;
            NetManager.Instance.Send(ProtoVO.Game.PAVILION_TICKETS_CHARGE, 0f, req);
            Debug.LogWarning("展馆 请求收取所有奖励");
        }
        void RespPavilionTicketsCharge(cocosocket4unity.ByteBuf msg)
        {
            ProtoVO.S2CPavilionTicketsCharge resp = ProtoUtil.Decode<ProtoVO.S2CPavilionTicketsCharge>(msg);
            Debug.LogWarning("展馆 返回收取所有奖励");
            // This response updates only the charge time. The pavilion list is left unchanged, so
            // later totals start from the new time with the same states.
            lastChargeTime = resp.chargeTime;
            view.SetAllReward();
            Singleton<EffectManager>.Instance.GoldFly(view.popTip.rewardTex.transform.position);

            ExhibitionContext.showRedSignal.Dispatch(IsShowRed());
            AudioManager.Instance.PlayEffect("zt_getitem");
        }
    }
}
