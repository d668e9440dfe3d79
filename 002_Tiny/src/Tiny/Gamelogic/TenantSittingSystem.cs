/*
 * Passes the ECS Start and Update calls for the seated state to CTenantSitting, which carries that
 * state's behaviour itself.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客坐下
    /// </summary>
    [Component(typeof(CTenantSitting))]
    public class TenantSittingSystem : ComponentSystem<CTenantSitting>
    {
        protected override void Start(CTenantSitting data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantSitting data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
