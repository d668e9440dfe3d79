/*
 * Passes the ECS Start and Update calls for getting up from the piano to the CTenantPianoUp
 * component, which does the work itself.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客钢琴起身
    /// </summary>
    [Component(typeof(CTenantPianoUp))]
    public class TenantPianoUpSystem : ComponentSystem<CTenantPianoUp>
    {
        protected override void Start(CTenantPianoUp data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CTenantPianoUp data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
