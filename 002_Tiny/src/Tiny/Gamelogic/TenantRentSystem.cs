/*
 * Registers the system for CTenantRent, but Update is empty and does not call base.Update, so
 * nothing happens per frame.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客租房系统
    /// </summary>
    [Component(typeof(CTenantRent))]
    public class TenantRentSystem : ComponentSystem<CTenantRent>
    {
        protected override void Update(CTenantRent data, float deltaTime)
        {
        }
    }
}
