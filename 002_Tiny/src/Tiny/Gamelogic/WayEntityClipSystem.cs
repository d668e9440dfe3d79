/*
 * Plays animation clips on a toy figure. Start caches the Animator from the figure's pooled view,
 * so CWayEntityView must be started first. Update calls Animator.Play only when NextClip differs
 * from the last clip played, and only while an Animator is present.
 */
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 动作片段系统
    /// </summary>
    [Component(typeof(CWayEntityClip))]
    public class WayEntityClipSystem : ComponentSystem<CWayEntityClip>
    {
        protected override void Start(CWayEntityClip data)
        {
            base.Start(data);
            CWayEntityView view = data.Entity.Get<CWayEntityView>();
            data.CurAnimator = view.Fo.ActiveObject.GetComponent<Animator>();
        }
        protected override void Update(CWayEntityClip data, float deltaTime)
        {
            if (data.CurClip != data.NextClip && data.CurAnimator != null)
            {
                data.CurClip = data.NextClip;
                data.CurAnimator.Play(data.CurClip);
            }
        }
    }
}
