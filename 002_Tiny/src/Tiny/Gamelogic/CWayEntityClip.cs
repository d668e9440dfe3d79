/*
 * Holds an Animator plus current and next clip values; it is attached to each spawned way entity.
 */
namespace Tiny.Gamelogic
{
    using Tiny.SimpleECS;

    public class CWayEntityClip : ComponentData<CWayEntityClip>
    {
        public UnityEngine.Animator CurAnimator;
        public int CurClip;
        public int NextClip;
    }
}
