/*
 * Passes Start and Update for the stop-running step straight to the CTenantRunStop component,
 * which carries the step's behaviour.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客跑步停止
    /// </summary>
    [Component(typeof(CTenantRunStop))]
    public class TenantRunStopSystem : ComponentSystem<CTenantRunStop>
    {
        protected override void Start(CTenantRunStop data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantRunStop data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
