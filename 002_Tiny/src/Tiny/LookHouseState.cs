/*
 * State of the main-city machine for looking inside a house. Entering records the state on the
 * owner, opens and reveals the house-view UI and moves the camera into the current house. Leaving
 * hides that UI and, through a camera transition, points back at the house from outside and
 * rebuilds its blocking walls.
 */
using UnityEngine;
using Tiny.Fsm;
using UnityEngine.UI;
using Tiny.Utility;
using Tiny.UIFrame;
using Tiny.Gamelogic;

namespace Tiny
{
    public class LookHouseState : FsmState<MainCityManager>
    {
        protected internal override void OnEnter(IFsm<MainCityManager> fsm)
        {
            base.OnEnter(fsm);

            fsm.Owner.curMainCityState = MainCityStateEnum.LookHouse;

            var contenxt = UIManager.Instance.Open<LookHouseContext>();
            var view = contenxt.GetView<LookHouseView>();
            view.Reveal();

            //镜头跟随
            MainCityManager.Instance.cameraController.LookAtInHouse(MainCityManager.Instance.curHouse);
        }

        protected internal override void OnLeave(IFsm<MainCityManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);

            var contenxt = UIManager.Instance.Open<LookHouseContext>();
            var view = contenxt.GetView<LookHouseView>();
            view.Hide();

            // Read into a local before the transition, so the callback uses this house even if
            // curHouse changes before TransitionCamera invokes it.
            House house = MainCityManager.Instance.curHouse;

            MainCityManager.Instance.cameraController.TransitionCamera(() =>
             {
                 MainCityManager.Instance.cameraController.LookAtOutHouse(house.gameObject.transform);
                 //遮挡墙处理
                 MainCityManager.Instance.cameraController.RebuildFixWall(house.containRoom);
             });
        }

        protected internal override void OnUpdate(IFsm<MainCityManager> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }
    }
}
