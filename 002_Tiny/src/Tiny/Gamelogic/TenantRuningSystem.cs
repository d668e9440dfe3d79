/*
 * Forwards the running step's Start and Update to CTenantRuning, which does the work; nothing is
 * spawned or cached here.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客跑步中
    /// </summary>
    [Component(typeof(CTenantRuning))]
    public class TenantRuningSystem : ComponentSystem<CTenantRuning>
    {
        protected override void Start(CTenantRuning data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantRuning data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
