/*
 * Marks the tenant as in service and counts the seconds spent in this state in the public
 * totalTime. The counter resets to zero on both entry and exit.
 */
using Tiny.Fsm;
using UnityEngine;
using Tiny.Config;
using MonoEngine;

namespace Tiny.Battle
{
    public class Tenant2D_Service : FsmState<Tenant2D>
    {
        public float totalTime;

        protected internal override void OnEnter(IFsm<Tenant2D> fsm)
        {
            base.OnEnter(fsm);
            totalTime = 0;
            fsm.Owner.state = TenantState.Service;
        }

        protected internal override void OnUpdate(IFsm<Tenant2D> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            // Adds Time.deltaTime each update rather than the elapseSeconds argument.
            totalTime += Time.deltaTime;
        }
        protected internal override void OnLeave(IFsm<Tenant2D> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            totalTime = 0;
        }
    }
}
