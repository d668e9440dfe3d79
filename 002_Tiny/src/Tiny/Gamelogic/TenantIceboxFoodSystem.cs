/*
 * Runs the take-food-from-fridge step. Start plays the current goods item's clip, if there is one,
 * and hangs a pooled pear on the tenant's hand point. The component's own Update drives the step,
 * and Remove returns the pear to the pool when one was spawned.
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
    /// 租客从冰箱拿食物
    /// </summary>
    [Component(typeof(CTenantIceboxFood))]
    public class TenantIceboxFoodSystem : ComponentSystem<CTenantIceboxFood>
    {
        Pool m_pool;
        public override void Init()
        {
            m_pool = PoolManager.Create();
        }
        protected override void Start(CTenantIceboxFood data)
        {
            base.Start(data);
            data.Start(data);
            TenantData td = (TenantData)data.Data;
            // A tenant with no current goods still gets the pear; only the clip is skipped.
            if (td.CurGoods != null)
            {
                td.CurGoods.PlayClip();
            }

            CTenantView tv = data.Entity.Get<CTenantView>();
            data.Food = m_pool.SpawnOut("Other_Pear", tv.FoodPoint, false, true);
        }
        protected override void Update(CTenantIceboxFood data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantIceboxFood data)
        {
            base.Remove(data);
            if (data.Food != null)
            {
                m_pool.SpawnIn(data.Food);
            }
        }
    }
}
