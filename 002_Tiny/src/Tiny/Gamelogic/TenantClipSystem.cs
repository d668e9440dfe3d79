/*
 * Plays tenant animation. Start caches the Animator on the view's active object. Update
 * cross-fades with a 0.2 normalized transition whenever NextClip differs from CurClip. So callers
 * request a clip by writing NextClip; with no Animator, nothing plays.
 */
namespace Tiny.Gamelogic
{
    using Tiny.SimpleECS;

    public class TenantClipSystem : ComponentSystem<CTenantClip>
    {
        protected override void Start(CTenantClip data)
        {
            base.Start(data);

            var cv = data.Entity.Get<CTenantView>();
            data.CurAnimator = cv.Fo.ActiveObject.GetComponent<UnityEngine.Animator>();
        }


        protected override void Update(CTenantClip data, float deltaTime)
        {
            if (data.CurClip != data.NextClip && data.CurAnimator != null)
            {
                data.CurClip = data.NextClip;
                data.CurAnimator.CrossFade(data.CurClip, 0.2f);
            }
        }
    }

}
