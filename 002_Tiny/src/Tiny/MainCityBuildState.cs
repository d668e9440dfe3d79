/*
 * State of the main-city machine while the picked house is being renovated: it enters the house's
 * build state and leaves it when the machine moves on (to look-house or back to idle).
 */
using Tiny.Fsm;
using Tiny.Gamelogic;
using Tiny.Utility;

namespace Tiny
{
    public class MainCityBuildState : FsmState<MainCityManager>
    {
        protected internal override void OnEnter(IFsm<MainCityManager> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.curMainCityState = MainCityStateEnum.Build;
            MonoSingleton<BuildManager>.Instance.buildType = InBuildType.House;
            MonoSingleton<BuildManager>.Instance.OnEnterBuildState(fsm.Owner.curHouse);
        }

        protected internal override void OnLeave(IFsm<MainCityManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            MonoSingleton<BuildManager>.Instance.LeaveBuild();
        }
    }
}
