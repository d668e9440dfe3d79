/*
 * Forwards the stand-up step's Start and Update to CTenantStandUp, which holds the logic; no
 * objects or state live in the system.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客起身系统
    /// </summary>
    [Component(typeof(CTenantStandUp))]
    public class TenantStandUpSystem : ComponentSystem<CTenantStandUp>
    {
        protected override void Start(CTenantStandUp data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantStandUp data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
