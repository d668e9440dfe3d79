/*
 * Forwards the piano-playing step's Start and Update to CTenantPianoing, which holds all of that
 * step's behaviour; nothing is pooled or stored here.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客弹钢琴
    /// </summary>
    [Component(typeof(CTenantPianoing))]
    public class TenantPianoingSystem : ComponentSystem<CTenantPianoing>
    {
        protected override void Start(CTenantPianoing data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantPianoing data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
