/*
 * Base of a timed tenant action component. Start resets the timer and sets NextClip to ClipHash on
 * whichever of the entity's CTenantClip and CWayEntityClip exist. Update adds frame time until it
 * reaches EndTime, then sets End and, for tenant data, CurBehaviourEnd.
 */
namespace Tiny.Gamelogic
{
    using Tiny.SimpleECS;

    /// <summary>
    /// 租客(与路上人物)的动作状态组件：开始时播放动作，到达结束时间后结束当前行为
    /// </summary>
    public abstract class CState<T> : ComponentData<T> where T : CState<T>, new()
    {
        public float EndTime;
        public int ClipHash;
        public float Timer;
        public bool End;

        public void SetData(float endTime, int clipHash)
        {
            EndTime = endTime;
            ClipHash = clipHash;
        }

        public virtual void Start(T data)
        {
            data.Timer = 0;
            data.End = false;

            CTenantClip tenantClip = data.Entity.Get<CTenantClip>();
            if (tenantClip != null)
            {
                tenantClip.NextClip = data.ClipHash;
            }
            CWayEntityClip wayClip = data.Entity.Get<CWayEntityClip>();
            if (wayClip != null)
            {
                wayClip.NextClip = data.ClipHash;
            }
        }

        public virtual void Update(T data, float deltaTime)
        {
            // Once ended, further Update calls change nothing until Start runs again.
            if (data.End)
            {
                return;
            }
            data.Timer += deltaTime;
            // With EndTime 3 and frames of 0.5 s, the timer reaches 3.0 and ends the action on the
            // sixth Update.
            if (data.Timer >= data.EndTime)
            {
                data.End = true;
                TenantData td = data.Data as TenantData;
                if (td != null)
                {
                    td.CurBehaviourEnd = true;
                }
            }
        }
    }
}
