/*
 * Drives the loading phase after the battle scene appears. Entering shows the mask, prepares the
 * camera and views, and sends server requests for buildings, apartments, rooms, pavilions and
 * hang-up time. Signal callbacks only raise flags, and OnUpdate polls those flags each frame. Once
 * buildings and apartments have arrived, it requests tenants and service info. Once tenants have
 * arrived and every room is loaded, it switches to MainGameState. Each stage adds one step to the
 * GameLoadView progress bar, and OnLeave unsubscribes and clears the flags so a later entry starts
 * over.
 */
using System.Collections.Generic;
using Tiny.Battle;
using Tiny.Fsm;
using ProtoVO;
using UnityEngine;
using Tiny.UIFrame;
using Tiny.Utility;

namespace Tiny
{
    public class InitGameState : FsmState<GameManager>
    {
        protected internal override void OnEnter(IFsm<GameManager> fsm)
        {
            base.OnEnter(fsm);
            MonoSingleton<UIManager>.Instance.ShowMask();
            fsm.Owner.curGameState = GameState.InitGame;
            // Cleared before the room request so the final check in OnUpdate cannot pass on a
            // value left over from an earlier load; OnUpdate waits until it becomes true again.
            MonoSingleton<BuildModel>.Instance.hasLoadAllRoom = false;
            MonoEngine.MonoSingleton<BattleManager>.Instance.InitCamera();
            MonoEngine.MonoSingleton<BattleManager>.Instance.InitView();
            ContextBase<Gamelogic.MainCityTopContext>.Instance.GetView<Gamelogic.MainCityTopView>().Reveal();
            ContextBase<Gamelogic.MainCityContext>.Instance.GetView<Gamelogic.MainCityView>().Reveal();
            ContextBase<Gamelogic.PlayerInfoContext>.Instance.GetView<Gamelogic.PlayerInfoView>().Reveal();
            MonoSingleton<UIManager>.Instance.Open<Gamelogic.PopWindowContext>();

            MonoEngine.MonoSingleton<BattleModel>.Instance.ReqServerBuildDatas();
            MonoEngine.MonoSingleton<BattleModel>.Instance.ReqApartmentDatas();
            //先加载出空地，然后再加载租户，保证先创建出空地
            MonoSingleton<BuildModel>.Instance.ReqRoomData(-1, true);

            ContextBase<Gamelogic.ExhibitionContext>.Instance.GetModel<Gamelogic.ExhibitionModel>().ReqPavilionList();
            ContextBase<Gamelogic.TechnologyContext>.Instance.GetModel<Gamelogic.TechnologyModel>().ReqHangUpTime();

            // The handlers only set flags and create tenants; the order of the later requests and
            // the exit from this state are decided by polling in OnUpdate.
            BattleServerSignal.onCreatBuilds.AddListener(OnBuildDataCallBack);
            BattleServerSignal.onCreatApartments.AddListener(OnApartmentDataCallBack);
            BattleServerSignal.onInitTenants.AddListener(OnInitTenants);

            AudioManager.Instance.PlayBg("bg_main");

            ContextBase<Gamelogic.GameLoadContext>.Instance.GetView<Gamelogic.GameLoadView>().AddProgress(1);
        }

        /// <summary>
        /// Progress flags for one entry. initBuilds, initApartment and initTenants are set by the
        /// signal handlers, while initHouse marks that the second wave of requests has been sent,
        /// so that block runs once per entry.
        /// </summary>
        private bool initBuilds = false, initApartment = false, initTenants = false, initHouse = false;
        protected internal override void OnUpdate(IFsm<GameManager> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            if (initHouse == false && initBuilds && initApartment)
            {
                MonoEngine.MonoSingleton<BattleModel>.Instance.ReqTenantDatas();
                MonoEngine.MonoSingleton<BattleModel>.Instance.ReqServiceInfoDatas();
                Gamelogic.TaskSignal.ApplyTaskSignal.Dispatch();
                initHouse = true;
                ContextBase<Gamelogic.GameLoadContext>.Instance.GetView<Gamelogic.GameLoadView>().AddProgress(1);
            }
            // Leaving needs three things: the second wave sent, tenants received and every room
            // loaded. Until all three hold, the state simply checks again next frame.
            if (initHouse && initTenants)
            {
                if (MonoSingleton<BuildModel>.Instance.hasLoadAllRoom)
                {
                    ChangeState<MainGameState>(fsm);
                }
            }
        }

        protected internal override void OnLeave(IFsm<GameManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            BattleServerSignal.onCreatBuilds.RemoveListener(OnBuildDataCallBack);
            BattleServerSignal.onCreatApartments.RemoveListener(OnApartmentDataCallBack);
            BattleServerSignal.onInitTenants.RemoveListener(OnInitTenants);
            // The flags are instance fields, so without this reset a later entry into this state
            // would see true values, skip the second wave of requests and leave early.
            initBuilds = false;
            initApartment = false;
            initTenants = false;
            initHouse = false;
        }

        private void OnBuildDataCallBack(List<BusinessBuildingData> dataList)
        {
            initBuilds = true;
        }

        private void OnApartmentDataCallBack(List<ApartmentData> dataList)
        {
            initApartment = true;
            ContextBase<Gamelogic.GameLoadContext>.Instance.GetView<Gamelogic.GameLoadView>().AddProgress(1);
        }

        private void OnInitTenants(List<TenantDemand> dataList, bool isCreated)
        {
            initTenants = true;
            // Builds the tenants in the scene from the received demands, passing isCreated through
            // unchanged.
            MonoEngine.MonoSingleton<BattleManager>.Instance.CreatTenants(dataList, isCreated);
            ContextBase<Gamelogic.GameLoadContext>.Instance.GetView<Gamelogic.GameLoadView>().AddProgress(1);
        }
    }
}
