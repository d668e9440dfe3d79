/*
 * Forwards Start and Update for a toy figure's idle state to CWayEntityIdle, which holds the idle
 * logic; the system keeps no state of its own.
 */
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 玩具人物Idle系统
    /// </summary>
    [Component(typeof(CWayEntityIdle))]
    public class WayEntityIdleSystem : ComponentSystem<CWayEntityIdle>
    {
        protected override void Start(CWayEntityIdle data)
        {
            base.Start(data);
            data.Start(data);
        }
        protected override void Update(CWayEntityIdle data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
    }
}
