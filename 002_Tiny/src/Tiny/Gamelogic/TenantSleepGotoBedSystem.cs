/*
 * Relays the go-to-bed step's Start and Update to the CTenantSleepGotoBed component, which holds
 * the step's logic; the system keeps no state.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客去睡觉
    /// </summary>
    [Component(typeof(CTenantSleepGotoBed))]
    public class TenantSleepGotoBedSystem : ComponentSystem<CTenantSleepGotoBed>
    {
        protected override void Start(CTenantSleepGotoBed data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantSleepGotoBed data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
