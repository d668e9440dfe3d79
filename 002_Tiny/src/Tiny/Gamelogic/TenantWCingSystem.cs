/*
 * Shows the tenant's mosaic for the whole on-toilet step, turning it on in Start and off in
 * Remove. The component's own Start and Update carry out the step.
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
    /// 租客上厕所
    /// </summary>
    [Component(typeof(CTenantWCing))]
    public class TenantWCingSystem : ComponentSystem<CTenantWCing>
    {
        protected override void Start(CTenantWCing data)
        {
            base.Start(data);
            data.Start(data);
            TenantMosaic.ShowMosaic(data.Data);

        }
        protected override void Update(CTenantWCing data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantWCing data)
        {
            base.Remove(data);
            TenantMosaic.HideMosaic(data.Data);
        }
    }
}
