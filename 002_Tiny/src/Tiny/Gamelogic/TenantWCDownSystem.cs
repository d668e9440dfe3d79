/*
 * Shows the tenant's mosaic when the sit-down-on-toilet step starts and hides it again on Remove.
 * The CTenantWCDown component's own Start and Update drive the step itself, and the system keeps
 * no other state.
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
    /// 租客上厕所坐下
    /// </summary>
    [Component(typeof(CTenantWCDown))]
    public class TenantWCDownSystem : ComponentSystem<CTenantWCDown>
    {
        protected override void Start(CTenantWCDown data)
        {
            base.Start(data);
            data.Start(data);
            TenantMosaic.ShowMosaic(data.Data);
        }
        protected override void Update(CTenantWCDown data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantWCDown data)
        {
            base.Remove(data);
            TenantMosaic.HideMosaic(data.Data);
        }
    }
}
