/*
 * Attaches a pooled pear object to the tenant's hand point while the tenant has the food-walk
 * component, and returns it to the pool when the component is removed. The component's own Start
 * and Update drive the walk itself.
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
    /// 租客吃水果走动
    /// </summary>
    [Component(typeof(CTenantFoodWalk))]
    public class TenantFoodWalkSystem : ComponentSystem<CTenantFoodWalk>
    {
        Pool m_pool;
        public override void Init()
        {
            m_pool = PoolManager.Create();
        }
        protected override void Start(CTenantFoodWalk data)
        {
            base.Start(data);
            data.Start(data);
            CTenantView tv = data.Entity.Get<CTenantView>();
            // FoodPoint is the hand bone that TenantViewSystem looks up, so the tenant's
            // CTenantView must already be started.
            data.Food = m_pool.SpawnOut("Other_Pear", tv.FoodPoint, false, true);
        }
        protected override void Update(CTenantFoodWalk data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantFoodWalk data)
        {
            base.Remove(data);
            m_pool.SpawnIn(data.Food);
        }
    }
}
