/*
 * Passes the ECS Start and Update for the walk state to CTenantWalk, which does the walking;
 * Remove only calls the base. TenantHeadViewSystem checks for this component to decide whether the
 * head panel stays shown.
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
    /// 租客走动系统
    /// </summary>
    [Component(typeof(CTenantWalk))]
    public class TenantWalkSystem : ComponentSystem<CTenantWalk>
    {
        protected override void Start(CTenantWalk data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantWalk data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantWalk data)
        {
            base.Remove(data);
        }
    }
}
