/*
 * Relays Start and Update for the sit-down-at-piano step to CTenantPianoDown, which carries the
 * step's logic; the system adds no state or objects of its own.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客钢琴坐下
    /// </summary>
    [Component(typeof(CTenantPianoDown))]
    public class TenantPianoDownSystem : ComponentSystem<CTenantPianoDown>
    {
        protected override void Start(CTenantPianoDown data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantPianoDown data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
