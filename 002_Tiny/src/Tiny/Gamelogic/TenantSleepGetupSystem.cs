/*
 * Forwards Start and Update for the wake-up-and-get-up step to CTenantSleepGetup, which does the
 * work; nothing is pooled or cached here.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客睡醒起床系统
    /// </summary>
    [Component(typeof(CTenantSleepGetup))]
    public class TenantSleepGetupSystem : ComponentSystem<CTenantSleepGetup>
    {
        protected override void Start(CTenantSleepGetup data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantSleepGetup data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
