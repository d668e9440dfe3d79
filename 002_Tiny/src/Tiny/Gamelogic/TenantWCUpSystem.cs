/*
 * Runs the get-up-from-toilet step through CTenantWCUp's own Start and Update. It never shows the
 * mosaic but hides it on Remove, so a mosaic still up from the earlier toilet steps is cleared.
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
    /// 租客上厕所起身
    /// </summary>
    [Component(typeof(CTenantWCUp))]
    public class TenantWCUpSystem : ComponentSystem<CTenantWCUp>
    {
        protected override void Start(CTenantWCUp data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantWCUp data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantWCUp data)
        {
            base.Remove(data);
            TenantMosaic.HideMosaic(data.Data);
        }
    }
}
