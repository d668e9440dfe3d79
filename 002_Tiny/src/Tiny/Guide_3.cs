/*
 * Guide step of the look-house talk: the talk-rent and confirm-rent taps of the look-house screen
 * reach it through its signals; the finger goes on the first, the confirm ends the step.
 */
using strange.extensions.signal.impl;
using Tiny.Fsm;
using UnityEngine;

namespace Tiny
{
    public class Guide_3 : FsmState<GuideManager>
    {
        /// <summary>
        /// 点击谈租金
        /// </summary>
        public Signal OnClickTalkRentSignal = new Signal();

        /// <summary>
        /// 确认出租
        /// </summary>
        public Signal sureRentSignal = new Signal();

        private IFsm<GuideManager> curFsm;

        protected internal override void OnEnter(IFsm<GuideManager> fsm)
        {
            base.OnEnter(fsm);

            Debug.Log("进入新手引导状态Guide_3");
            curFsm = fsm;
            fsm.Owner.guideState = GuideState.Guide_3;
            OnClickTalkRentSignal.AddListener(OnClickTalkRent);
            sureRentSignal.AddListener(OnSureRent);
        }

        protected internal override void OnLeave(IFsm<GuideManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            OnClickTalkRentSignal.RemoveListener(OnClickTalkRent);
            sureRentSignal.RemoveListener(OnSureRent);
        }

        private void OnClickTalkRent()
        {
            curFsm.Owner.HideFinger();
        }

        private void OnSureRent()
        {
            ChangeState<Guide_Null>(curFsm);
        }
    }
}
