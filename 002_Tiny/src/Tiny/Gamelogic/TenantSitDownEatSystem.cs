/*
 * Gives a seated, eating tenant a pooled pear on the hand point FoodPoint, spawned with a fixed
 * tilt of 24, 33 and 65 degrees about X, Y and Z. Remove returns the pear to this system's pool.
 * The CTenantSitDownEat component's own Start and Update run the eating step.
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
    /// 租客坐下吃饭
    /// </summary>
    [Component(typeof(CTenantSitDownEat))]
    public class TenantSitDownEatSystem : ComponentSystem<CTenantSitDownEat>
    {
        Pool m_pool;
        public override void Init()
        {
            m_pool = PoolManager.Create();
        }
        protected override void Start(CTenantSitDownEat data)
        {
            base.Start(data);
            data.Start(data);
            CTenantView tv = data.Entity.Get<CTenantView>();
            Quaternion rotation = Quaternion.Euler(24, 33, 65);
            data.Food = m_pool.SpawnOut("Other_Pear", tv.FoodPoint, Vector3.zero, rotation, true);
        }
        protected override void Update(CTenantSitDownEat data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantSitDownEat data)
        {
            base.Remove(data);
            m_pool.SpawnIn(data.Food);
        }
    }
}
