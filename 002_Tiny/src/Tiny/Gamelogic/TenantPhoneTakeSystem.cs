/*
 * Spawns a pooled cellphone at the tenant's hand point for the take-out-phone step, yawed -30
 * degrees. Remove returns it to the pool when one was spawned. The CTenantPhoneTake component's
 * own Start and Update carry out the step.
 */
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客拿出手机
    /// </summary>
    [Component(typeof(CTenantPhoneTake))]
    public class TenantPhoneTakeSystem : ComponentSystem<CTenantPhoneTake>
    {
        Pool m_pool;
        public override void Init()
        {
            m_pool = PoolManager.Create();
        }
        protected override void Start(CTenantPhoneTake data)
        {
            base.Start(data);
            data.Start(data);
            // The phone is placed on FoodPoint, the hand bone that TenantViewSystem found when the
            // tenant's view was started.
            CTenantView tv = data.Entity.Get<CTenantView>();
            Quaternion rotation = Quaternion.Euler(0, -30, 0);
            data.Phone = m_pool.SpawnOut("Other_Cellphone", tv.FoodPoint, Vector3.zero, rotation, true);
        }
        protected override void Update(CTenantPhoneTake data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantPhoneTake data)
        {
            base.Remove(data);
            if (data.Phone != null)
            {
                m_pool.SpawnIn(data.Phone);
            }
        }
    }
}
