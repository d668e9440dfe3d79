/*
 * Relays the ECS Start and Update for the running-machine step to CTenantRunMachine, which holds
 * that step's logic; the system keeps no state of its own.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客跑机器
    /// </summary>
    [Component(typeof(CTenantRunMachine))]
    public class TenantRunMachineSystem : ComponentSystem<CTenantRunMachine>
    {
        protected override void Start(CTenantRunMachine data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantRunMachine data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
