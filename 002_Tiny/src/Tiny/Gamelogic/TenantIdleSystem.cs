/*
 * Forwards the ECS Start and Update calls for the idle state to the CTenantIdle component, which
 * holds the idle logic; the system keeps no state of its own.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客待机系统
    /// </summary>
    [Component(typeof(CTenantIdle))]
    public class TenantIdleSystem : ComponentSystem<CTenantIdle>
    {
        protected override void Start(CTenantIdle data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantIdle data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
