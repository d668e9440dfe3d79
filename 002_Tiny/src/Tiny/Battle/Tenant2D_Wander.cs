/*
 * Picks a random patrol radius within the configured wander range. It asks the tenant for a random
 * walk to a wait point inside that radius. It returns to Tenant2D_Idle when the walk ends, or at
 * once if no walk was started.
 */
using Tiny.Fsm;
using UnityEngine;
using Tiny.Config;
namespace Tiny.Battle
{
    public class Tenant2D_Wander : FsmState<Tenant2D>
    {
        private CityAIConfig cifyAIcfg = Singleton<ConfigManager>.Instance.Get<CityAIConfig>(1000);
        private float patrolRange;

        protected internal override void OnInit(IFsm<Tenant2D> fsm)
        {
            base.OnInit(fsm);
        }

        protected internal override void OnEnter(IFsm<Tenant2D> fsm)
        {
            base.OnEnter(fsm);
            // Sets TenantState.Idle, not a separate value, so code that reads state sees a
            // wandering tenant as idle.
            fsm.Owner.state = TenantState.Idle;

            float minRange = int.Parse(cifyAIcfg.WanderRange.Split('_')[0]);
            float maxRange = int.Parse(cifyAIcfg.WanderRange.Split('_')[1]);
            // WanderRange is parsed as "min_max" integers, but float Random.Range can return any
            // value between them; "2_5" can yield 3.7.
            patrolRange = Random.Range(minRange, maxRange);

            MoveInfo moveInfo=fsm.Owner.RandomWalkTo(patrolRange, cifyAIcfg.WaitPoint);
            // A null result means no walk was started. Without the else branch the tenant would
            // stay in Wander with no callback to end it.
            if (moveInfo!=null)
            {
                moveInfo.onMoveEnd = () => {
                    ChangeState<Tenant2D_Idle>(fsm);
                };
            }
            else
            {
                ChangeState<Tenant2D_Idle>(fsm);
            }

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
