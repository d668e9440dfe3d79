/*
 * Passes Start and Update for the sleeping state to CTenantSleeping, which carries its behaviour;
 * the system adds nothing of its own.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客睡觉系统
    /// </summary>
    [Component(typeof(CTenantSleeping))]
    public class TenantSleepingSystem : ComponentSystem<CTenantSleeping> 
    {
        protected override void Start(CTenantSleeping data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantSleeping data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
