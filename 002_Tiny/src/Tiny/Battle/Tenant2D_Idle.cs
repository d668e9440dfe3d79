/*
 * Keeps a tenant idle until a random cooldown elapses, then moves it to Tenant2D_Wander. On entry
 * it compares this tenant's nearest path node with every other tenant's. If any shares the node,
 * it wanders at once, so two tenants do not stay on the same node.
 */
using Tiny.Fsm;
using UnityEngine;
using Tiny.Config;
using MonoEngine;
using QPathFinder;
using System.Collections.Generic;

namespace Tiny.Battle
{
    public class Tenant2D_Idle : FsmState<Tenant2D>
    {
        private CityAIConfig cifyAIcfg = Singleton<ConfigManager>.Instance.Get<CityAIConfig>(1000);

        private float startRandMoveTime;
        private float wanderCDTime;

        protected internal override void OnInit(IFsm<Tenant2D> fsm)
        {
            base.OnInit(fsm);
            // WanderCD is read as "min_max" whole seconds. The cooldown is drawn in OnInit, not
            // OnEnter, so it is not redrawn on each entry.
            float minTime = int.Parse(cifyAIcfg.WanderCD.Split('_')[0]);
            float maxTime = int.Parse(cifyAIcfg.WanderCD.Split('_')[1]);
            wanderCDTime = Random.Range(minTime, maxTime);
        }

        protected internal override void OnEnter(IFsm<Tenant2D> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.state = TenantState.Idle;

            var minRange = int.Parse(cifyAIcfg.WanderRange.Split('_')[0]);
            float maxRange = int.Parse(cifyAIcfg.WanderRange.Split('_')[1]);

            // If no wait point lies within the maximum wander radius, the node check is skipped,
            // but the cooldown in OnUpdate still sends the tenant to Wander later.
            if (fsm.Owner.GetRandomNodesInRadius(maxRange, cifyAIcfg.WaitPoint).Count == 0)
            {
                Debug.LogWarning("最大范围内已经找不到寻路点！");
                return;
            }
            int myNodeId = PathFinder.instance.FindNearestNode(fsm.Owner.transform.position);

            //查找周围的顾客
            List<Tenant2D> tenants = new List<Tenant2D>(BattleManager.Instance.tenantList);
            // Works on a copy of the manager's list minus this tenant, so the tenant's own node
            // never counts as a match.
            tenants.Remove(fsm.Owner);
            for (int i = 0; i < tenants.Count; i++)
            {
                int otherNodeId= PathFinder.instance.FindNearestNode(tenants[i].transform.position);
                if (otherNodeId== myNodeId)
                {
                    // The break stops after the first tenant on the same node, so only one state
                    // change is requested.
                    this.ChangeState<Tenant2D_Wander>(fsm);
                    break;
                }
            }
        }

        protected internal override void OnUpdate(IFsm<Tenant2D> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            // Counts with Time.deltaTime rather than the elapseSeconds argument. OnLeave resets
            // the timer, so each visit waits the full cooldown.
            startRandMoveTime += Time.deltaTime;
            if (startRandMoveTime >= wanderCDTime)
            {
                this.ChangeState<Tenant2D_Wander>(fsm);
            }
        }
        protected internal override void OnLeave(IFsm<Tenant2D> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            startRandMoveTime = 0;
        }
    }
}
