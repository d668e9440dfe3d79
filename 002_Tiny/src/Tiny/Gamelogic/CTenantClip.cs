/*
 * Animator and clip hashes of a tenant; CState.Start sets NextClip.
 */
namespace Tiny.Gamelogic
{
    using Tiny.SimpleECS;

    public class CTenantClip : ComponentData<CTenantClip>
    {
        public UnityEngine.Animator CurAnimator;
        public int CurClip;
        public int NextClip;
    }
}
