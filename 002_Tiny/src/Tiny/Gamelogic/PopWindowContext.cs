/*
 * Singleton context on the popup canvas layer that registers the popup views and routes game
 * events to them. The events are building and service level-ups, finished tenant services, 2D
 * house clicks and server item-show messages. Level-up popups are chained: each unlock popup is
 * queued as an action, and hiding it dequeues the next. Once the queue is empty, levelUpAction
 * runs. Server rewards are held while a trade is open and are shown when OnTradeMesg reports the
 * trade closed. OnDestroy removes every listener that Awake adds.
 */
using System;
using System.Collections.Generic;
using cocosocket4unity;
using MonoEngine;
using ProtoVO;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Network;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.EventSystems;
using static Tiny.Utility.CountDown;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// PopWindow窗口
    /// </summary>
    public class PopWindowContext : ContextBase<PopWindowContext>, IContext
    {
        /// <summary>
        /// Celebration popup for the latest level-up. Only a 图片展览 unlock sign sets it, and it
        /// clears itself after running, so it shows at most once.
        /// </summary>
        public Action levelUpAction;
        /// <summary>
        /// Shared across level-up events. Each queued popup's HiddenAction dequeues the next one,
        /// so the popups appear one at a time.
        /// </summary>
        public Queue<Action> unLockActionQueue = new Queue<Action>();
        GameObject IContext.gameObject => gameObject;
        Transform IContext.transform => transform;
        protected override string resourceskey => "CommonPopView";
        protected override Type viewType => typeof(CommonPopView);
        protected override UILayer canvasLayer => UILayer.UIPopupBox;
        private List<BuildingUpgradeConfig> buildLevelUpCfgList => Singleton<ConfigManager>.Instance.GetDataList<BuildingUpgradeConfig>();
        protected override void Awake()
        {
            base.Awake();
            RegisterView<BuildLevelUpPopView>("BuildLevelUpPopView");
            RegisterView<BuildUnlockPopView>("BuildUnlockPopView");
            RegisterView<BeBuildUnlockView>("BeBuildUnlockView");
            RegisterView<ServiceUnLockPopView>("ServiceUnLockPopView");
            RegisterView<ServiceCompletePopView>("ServiceCompletePopView");
            RegisterView<RewardPopupView>("RewardView");
            BattleServerSignal.onBuildLevelUp.AddListener(OnBuildLevelUp);
            OverServiceSignal.AddListener(OnTenantServiceComplete);
            BattlesSignal.onClickHouse.AddListener(OnClickHouse2D);
            BattleServerSignal.onServiceLevelUp.AddListener(OnServiceLevelUp);
            Singleton<NetManager>.Instance.AddMsgEvent(Game.PLAYER_SHOW_ITEMS, ShowRemardView);
            SignalManager.Instance.ShowExpoUnlockGoods.AddListener(OnTradeMesg);
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            BattleServerSignal.onBuildLevelUp.RemoveListener(OnBuildLevelUp);
            OverServiceSignal.RemoveListener(OnTenantServiceComplete);
            BattlesSignal.onClickHouse.RemoveListener(OnClickHouse2D);
            BattleServerSignal.onServiceLevelUp.RemoveListener(OnServiceLevelUp);
            Singleton<NetManager>.Instance.RemoveMsgEvent(Game.PLAYER_SHOW_ITEMS);
            SignalManager.Instance.ShowExpoUnlockGoods.RemoveListener(OnTradeMesg);
        }

        private void Update()
        {
            
        }
        private void OnBuildLevelUp(int buildId,int level, List<ProtoVO.ServiceData> servceList)
        {
            //如果第一次升级，不显示
            if (level < 2) return;

            BuildingUpgradeConfig cfg = buildLevelUpCfgList.Find(x => x.BuildingId.Equals(buildId) && x.Level.Equals(level));
            // Each UnlockSign id is looked up in BuildingUpgradeDecConfig, and its Type chooses
            // what gets queued. Types not listed queue nothing.
            for (int i = 0;i < cfg.UnlockSign.Count;i++)
            {
                BuildingUpgradeDecConfig upCfg= Singleton<ConfigManager>.Instance.Get<BuildingUpgradeDecConfig>(cfg.UnlockSign[i]);
                switch (upCfg.Type)
                {
                    case (int)BuildUnlockType.占卜师:
                    case (int)BuildUnlockType.理发师:
                        unLockActionQueue.Enqueue(() => { 
                            ServiceUnLockPopView view = GetView<ServiceUnLockPopView>();
                            view.Reveal(true);
                            view.SetUnLockView(buildId,upCfg);
                            // Hiding this popup advances the chain to the next queued action, or
                            // to levelUpAction when the queue is empty.
                            view.HiddenAction = () =>
                            {
                                if(unLockActionQueue.Count>0)
                                {
                                    unLockActionQueue.Dequeue()?.Invoke();
                                }
                                else
                                {
                                    levelUpAction?.Invoke();
                                }
                            }; });
                        break;

                    case (int)BuildUnlockType.图片展览: 
                        // If several signs of this type appear, the last assignment wins, and only
                        // one celebration is shown.
                        levelUpAction = delegate { 
                            BuildLevelUpPopView view = GetView<BuildLevelUpPopView>();
                            view.Reveal(true);
                            view.UpdateView(buildId, level);
                            levelUpAction = null; };
                        break;
                }
            }
            
            // Queued after the unlock-sign popups, so the service list shows last, just before the
            // celebration.
            if (servceList.Count >= 1)
            {
                unLockActionQueue.Enqueue(() =>
                {
                    ServiceUnLockPopView view = GetView<ServiceUnLockPopView>();
                    view.Reveal(true);
                    view.SetServiceView(servceList);
                    view.HiddenAction = () =>
                    {
                        if (unLockActionQueue.Count > 0)
                        {
                            unLockActionQueue.Dequeue()?.Invoke();
                        }
                        else
                        {
                            levelUpAction?.Invoke();
                        }
                    };
                });
            }
               
            // Starts the chain. With two service signs, a service list and a picture sign, the
            // order is sign, sign, service list, then the level-up popup. With no queued popups,
            // levelUpAction runs directly.
            if (unLockActionQueue.Count > 0)
            {
                unLockActionQueue.Dequeue()?.Invoke();
            }
            else
            {
                levelUpAction?.Invoke();
            }
            

        }
        private void OnServiceLevelUp(ServiceData serviceData)
        {
            var view = GetView<ServiceUnLockPopView>();
            view.Reveal(true);
            view.ServiceLevelUpView(serviceData);
        }
        private void OnTenantServiceComplete(int tenantId, int serviceId)
        {
            //受欢迎 领取房租界面与战斗切换时冲突
            if (Tiny.Utility.MonoSingleton<GameManager>.Instance.curGameState != GameState.MainGame)
                return;
            // Finds the tenant's demand whose demandId equals serviceId and passes that demand's
            // config id to the view.
            var demandId = MonoSingleton<BattleModel>.Instance.GetServerTenantData(tenantId).demands.Find(x=>x.demandId.Equals(serviceId)).demandConfId;
            var demandServiceData = new Vector2Int(tenantId, demandId);
            var view= GetView<ServiceCompletePopView>();
            view.Reveal(true);
            view.UpdateView(demandServiceData.x, demandServiceData.y);
        }

        private void OnClickHouse2D(int houseId)
        {
            var house2D = MonoSingleton<BattleManager>.Instance.GetHouse2D(houseId);
            if (!house2D.unLock)
            {
                var view =  OpenView<BeBuildUnlockView>(true);
                // A player at level 5 facing UnlockLevel 6 gets LockView, while a player at level
                // 6 gets UnLockView.
                if (Singleton<GameData>.Instance.playerInfo.level < house2D.buildData.cfgData.UnlockLevel)
                {
                    view.LockView(houseId);
                }
                else
                {
                    view.UnLockView(houseId);
                }
            }
            else
            {
                // Unlocked buildings skip this context and are handed to OpenBuildingSignal.
                BattleServerSignal.OpenBuildingSignal.Dispatch(houseId);
            }
        }

        /// <summary>
        /// Rewards waiting to be shown. Messages received while a trade is open accumulate here
        /// until the trade closes.
        /// </summary>
        private S2CShowItems resp;
        private void ShowRemardView(ByteBuf msg)
        {
            var newResp = Tiny.Network.ProtoUtil.Decode<S2CShowItems>(msg);
            // Items are appended only when both the pending and the new message carry lists.
            // Otherwise the new message replaces the pending one.
            if (resp != null && resp.showItems != null && newResp.showItems != null)
            {
                resp.showItems.AddRange(newResp.showItems);
            }
            else
            {
                resp = newResp;
            }
            // While a trade is open, the rewards stay pending, and OnTradeMesg shows them later.
            if (openTrade)
            {
                return;
            }
            
            var view = GetView<RewardPopupView>();
            var model = GetModel<RewardPopupModel>();
            List<ShowItemInfo> list = resp.showItems;
            view.Reveal(true);
            model.showValue.SetValue(list);
            // Cleared after showing, so the next message starts a new batch.
            resp = null;
        }

        /// <summary>
        /// Set only by OnTradeMesg. While it is true, ShowRemardView holds rewards instead of
        /// showing them.
        /// </summary>
        private bool openTrade;
        #region 交易相关 等待交易完成后下发的奖励
 
        private void OnTradeMesg(bool isOpenTrade)
        {
            openTrade = isOpenTrade;
            //检测如果存在奖励掉落显示奖励
            if (!openTrade && resp != null)
            {
                var view = GetView<RewardPopupView>();
                var model = GetModel<RewardPopupModel>();
                List<ShowItemInfo> list = resp.showItems;
                view.Reveal(true);
                model.showValue.SetValue(list);
                resp = null;
            }
        }
        #endregion


        /// <summary>
        /// 展示奖励界面
        /// </summary>
        /// <param name="showItems">奖励列表</param>
        /// <param name="getRewardAction">领取奖励回调</param>
        /// <returns>返回界面window</returns>
        public RewardPopupView ShowRewardView(List<ShowItemInfo> showItems,Action getRewardAction=null)
        {
            var view = GetView<RewardPopupView>();
            // A null or empty list returns the view without revealing it, and getRewardAction is
            // not set.
            if (showItems == null||showItems.Count==0) return view;
            view.Reveal(true);
            view.getRewardAction = getRewardAction;
            GetModel<RewardPopupModel>().showValue.SetValue(showItems);
            return view;
        }
    }

}
