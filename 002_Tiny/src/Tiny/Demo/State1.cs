/*
 * Demo state for the FSMDemo machine that only logs on entry and exit and leaves per-frame work to
 * the base class; each override calls base before logging.
 */
using UnityEngine;
using Tiny.Fsm;

namespace Tiny.Demo
{
    public class State1 : FsmState<FSMDemo>
    {
        protected internal override void OnEnter(IFsm<FSMDemo> fsm)
        {
            base.OnEnter(fsm);
            Debug.Log("Enter State 1");
        }

        protected internal override void OnUpdate(IFsm<FSMDemo> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }

        protected internal override void OnLeave(IFsm<FSMDemo> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            Debug.Log("Leave State 1");
        }
    }
}
