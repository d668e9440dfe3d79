/*
 * Relays the sit-down step's Start and Update to CTenantSitDown, which holds the logic; the system
 * owns no objects or state.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客坐下系统
    /// </summary>
    [Component(typeof(CTenantSitDown))]
    public class TenantSitDownSystem : ComponentSystem<CTenantSitDown>
    {
        protected override void Start(CTenantSitDown data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantSitDown data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
