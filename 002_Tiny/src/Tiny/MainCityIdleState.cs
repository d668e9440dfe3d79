/*
 * Puts the main city into its idle view. Entering reveals the main city panels, activates every
 * house and clears any selected house. Leaving reverses this: it deactivates the houses, removes
 * the player's tenant view and hides the same two panels.
 */
using Tiny.Fsm;
using UnityEngine;
using Tiny.UIFrame;
using Tiny.Utility;

namespace Tiny
{
    public class MainCityIdleState : FsmState<MainCityManager>
    {
        protected internal override void OnInit(IFsm<MainCityManager> fsm)
        {
            base.OnInit(fsm);
        }

        protected internal override void OnEnter(IFsm<MainCityManager> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.curMainCityState = MainCityStateEnum.MainCityIdle;
            Debug.Log("进入主场景闲置状态");
            ContextBase<Gamelogic.MainCityContext>.Instance.GetView<Gamelogic.MainCityView>().Reveal();
            ContextBase<Gamelogic.MainCityTopContext>.Instance.GetView<Gamelogic.MainCityTopView>().Reveal();
            MonoSingleton<MainCityManager>.Instance.ActiveAllHouse();
            if (MonoSingleton<MainCityManager>.Instance.curHouse != null)
            {
                // Clearing the selection means no house stays selected while the city is idle.
                MonoSingleton<MainCityManager>.Instance.curHouse = null;
            }

        }
        protected internal override void OnUpdate(IFsm<MainCityManager> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }

        protected internal override void OnLeave(IFsm<MainCityManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            MonoSingleton<MainCityManager>.Instance.DisActiveAllHouse();
            Singleton<Gamelogic.TenantDataManager>.Instance.DeleteMyTenantView();
            // Open is used here only to reach the context's view, which is then hidden at once.
            UIManager.Instance.Open<Gamelogic.MainCityContext>().GetView<Gamelogic.MainCityView>().Hide();
            UIManager.Instance.Open<Gamelogic.MainCityTopContext>().GetView<Gamelogic.MainCityTopView>().Hide();
        }
    }
}
