/*
 * Guide step with no content: entering logs a warning, records Guide_Null as the owner's state and
 * hides the finger, chat and mask.
 */
using Tiny;
using Tiny.Fsm;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny
{
    public class Guide_Null : FsmState<GuideManager>
    {
        protected internal override void OnEnter(IFsm<GuideManager> fsm)
        {
            base.OnEnter(fsm);

            Debug.LogWarning("进入新手引导状态Guide_Null");
            fsm.Owner.guideState = GuideState.Guide_Null;

            fsm.Owner.HideFinger();
            fsm.Owner.HideChat();
            fsm.Owner.HideMask();
        }
    }
}
