/*
 * Shows the tenant's sprite and walks it to a random leave point from city AI config 1000. When
 * that walk's end callback runs, it asks BattleManager to clear the tenant.
 */
using Tiny.Fsm;
using UnityEngine;
using Tiny.Config;
using MonoEngine;
using System;

namespace Tiny.Battle
{

    public class Tenant2D_Leave : FsmState<Tenant2D>
    {
        protected internal override void OnEnter(IFsm<Tenant2D> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.state = TenantState.Leave;
            fsm.Owner.ShowSprite();

            var ai = Singleton<ConfigManager>.Instance.Get<CityAIConfig>(1000);

            // The index comes from an int Random.Range, whose upper bound is exclusive, so it
            // stays within LeavePoint.
            int node = ai.LeavePoint[UnityEngine.Random.Range(0, ai.LeavePoint.Count)];
            // moveInfo is local, so nothing in this state can detach the callback later.
            var moveInfo = fsm.Owner.WalkTo(node);
            moveInfo.onMoveEnd = () => {
                BattleManager.Instance.ClearTenant(fsm.Owner);
            };
        }

        protected internal override void OnUpdate(IFsm<Tenant2D> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }
        protected internal override void OnLeave(IFsm<Tenant2D> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
        }
    }
}
