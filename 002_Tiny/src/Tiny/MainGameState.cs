/*
 * Sets up the main game session. On entry it records GameState.MainGame, pushes tenant counts to
 * the main city view, sets up room, rent and HUD data, and spawns a persistent MainSceneInit
 * object. It also requests chest and trade data, opens the technology view, registers the guide
 * and sets up battle builds. When GameLoadContext signals that loading is complete, it closes that
 * view, starts the guide coroutine and calls entry methods in the hot-fix domain. Leaving closes
 * the game UI and clears battle and tenant state.
 */
using Tiny.Battle;
using Tiny.Fsm;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class MainGameState: FsmState<GameManager>
    {

        protected internal override void OnEnter(IFsm<GameManager> fsm)
        {
            base.OnEnter(fsm);
            MonoSingleton<UIManager>.Instance.HideMask();
            // Paired with RemoveListener in OnLeave, so repeated entries don't stack handlers.
            GameLoadContext.onLoadComplete.AddListener(OnLoadComplete);
            fsm.Owner.curGameState = GameState.MainGame;
            SignalManager.Instance.UpdateMainCityViewTenantCount.Dispatch(
                BattleModel.Instance.CountCurTenantsNum(), BattleModel.Instance.CountMaxTenantsNum());
            RoomDataManager.Instance.InitData();
            HouseDataManager.Instance.CalculateOfflineRent(GameData.Instance.playerInfo.offlineTime);
            //实例化HUD
            MonoSingleton<HudManager>.Instance.Init();
            GameObject initUpdate = new GameObject("InitUpdate");
            // DontDestroyOnLoad keeps this object and its MainSceneInit component alive across
            // scene loads.
            GameObject.DontDestroyOnLoad(initUpdate);
            initUpdate.AddComponent<MainSceneInit>();
            ChestManager.Instance.RequestChestData();
            BusinessManager.Instance.RequestTradeData();
            TechnologyContext.Instance.OpenView<TechnologyView>();
            GuideManager.Instance.OnRegister();
            BattleManager.Instance.InitBuilds();
        }

       
        protected internal override void OnUpdate(IFsm<GameManager> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }

        protected internal override void OnLeave(IFsm<GameManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            MonoSingleton<UIManager>.Instance.Close<MainCityTopContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<MainCityContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<PlayerInfoContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<PopWindowContext>(true, true);
            BattleManager.Instance.Clear();
            GameLoadContext.onLoadComplete.RemoveListener(OnLoadComplete);
            TenantDataManager.Instance.Dispose();
        }

        private void OnLoadComplete()
        {
            // The technology view opened in OnEnter stays open until loading completes.
            TechnologyContext.Instance.CloseView<TechnologyView>(false);
            MonoSingleton<AppController>.Instance.StartCoroutine(GuideManager.Instance.StartGuideEvent());
            // Each call runs a static method of HotFix_Project.MainEntrance in the ILRuntime
            // domain, looked up by name with a null instance. The first call passes "ServiceView"
            // and false as arguments.
            ILRuntimeManager.Instance.appdomain.Invoke("HotFix_Project.MainEntrance", "InitView",  null, "ServiceView", false);
            ILRuntimeManager.Instance.appdomain.Invoke("HotFix_Project.MainEntrance", "JudgeTenantService",  null);
            ILRuntimeManager.Instance.appdomain.Invoke("HotFix_Project.MainEntrance", "InitActivityEvent",  null);
        }
    }
}
