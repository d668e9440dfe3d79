/*
 * Spawns a tenant at a random born point from city AI config 1000 and walks it to a random wait
 * point. It switches to Tenant2D_Idle when that walk's end callback runs.
 */
using Tiny.Fsm;
using UnityEngine;
using Tiny.Config;

namespace Tiny.Battle
{
    public class Tenant2D_Enter : FsmState<Tenant2D>
    {
        private MoveInfo moveInfo;
        protected internal override void OnEnter(IFsm<Tenant2D> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.state = TenantState.Enter;

            CityAIConfig cifyAIcfg = Singleton<ConfigManager>.Instance.Get<CityAIConfig>(1000);

            // With int arguments Random.Range excludes the upper bound, so the index stays below
            // Count; a list of 3 yields 0, 1 or 2.
            int bornPoint = cifyAIcfg.BornPoint[Random.Range(0, cifyAIcfg.BornPoint.Count)];
            int wanderPoint = cifyAIcfg.WaitPoint[Random.Range(0, cifyAIcfg.WaitPoint.Count)];

            var bornNode = fsm.Owner.GetNode(bornPoint);
            fsm.Owner.transform.position = bornNode.Position;

            // The callback is attached after WalkTo returns, on the MoveInfo that WalkTo handed
            // back.
            moveInfo = fsm.Owner.WalkTo(wanderPoint);
            moveInfo.onMoveEnd = () => {
                ChangeState<Tenant2D_Idle>(fsm);
            };
        }

        protected internal override void OnUpdate(IFsm<Tenant2D> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }
        protected internal override void OnLeave(IFsm<Tenant2D> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            // Detaching the callback stops a walk that ends after this state was left from forcing
            // a change to Idle.
            moveInfo.onMoveEnd = null;
        }
    }
}
