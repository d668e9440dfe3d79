/*
 * Holds a pooled cellphone at the tenant's hand for the put-phone-away step. Start spawns it at
 * FoodPoint with a -30 degree yaw, and Remove hands it back to this system's pool.
 * CTenantPhoneStop runs the step itself.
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
    /// 租客停止玩手机
    /// </summary>
    [Component(typeof(CTenantPhoneStop))]
    public class TenantPhoneStopSystem : ComponentSystem<CTenantPhoneStop>
    {
        Pool m_pool;
        public override void Init()
        {
            m_pool = PoolManager.Create();
        }
        protected override void Start(CTenantPhoneStop data)
        {
            base.Start(data);
            data.Start(data);
            CTenantView tv = data.Entity.Get<CTenantView>();
            // Uses the same yaw as the other phone steps, so the phone keeps its angle from one
            // step to the next.
            Quaternion rotation = Quaternion.Euler(0, -30, 0);
            data.Phone = m_pool.SpawnOut("Other_Cellphone", tv.FoodPoint, Vector3.zero, rotation, true);
        }
        protected override void Update(CTenantPhoneStop data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantPhoneStop data)
        {
            base.Remove(data);
            m_pool.SpawnIn(data.Phone);
        }
    }
}
