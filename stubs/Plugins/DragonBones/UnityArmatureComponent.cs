// Stand-in for the DragonBones Unity runtime's armature component: its animation player keeps which
// animation plays (or is stopped at which time) and draws nothing.
using UnityEngine;

namespace DragonBones
{
    public class Animation
    {
        public string lastAnimationName { get; private set; }
        public bool isPlaying { get; private set; }
        public float currentTime { get; private set; }

        public void Play(string animationName)
        {
            lastAnimationName = animationName;
            currentTime = 0f;
            isPlaying = true;
        }

        public void GotoAndStopByTime(string animationName, float time)
        {
            lastAnimationName = animationName;
            currentTime = time;
            isPlaying = false;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public readonly Animation animation = new Animation();
    }
}
