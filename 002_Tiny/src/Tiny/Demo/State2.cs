/*
 * Second demo state for FSMDemo, logging its entry and exit after the base handlers run and adding
 * nothing to the per-frame update.
 */
using UnityEngine;
using Tiny.Fsm;

namespace Tiny.Demo
{
    public class State2 : FsmState<FSMDemo>
    {
        protected internal override void OnEnter(IFsm<FSMDemo> fsm)
        {
            base.OnEnter(fsm);
            Debug.Log("Enter State 2");
        }

        protected internal override void OnUpdate(IFsm<FSMDemo> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }

        protected internal override void OnLeave(IFsm<FSMDemo> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            Debug.Log("Leave State 2");
        }
    }
}
