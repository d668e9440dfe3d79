/*
 * Thin wrapper over DOTween. Each DoTween method tweens a value through a getter and setter that
 * close over its parameter, applies the delay, and tags the tween with tar as its target. Play,
 * Pause and Kill then act on every tween tagged with that same target object.
 */
using UnityEngine;
using DG.Tweening;
using Tiny;

namespace Tiny.DTween
{
    public class DoTweenManager : Singleton<DoTweenManager>
    {
        public Tweener DoTweenVector4(Vector4 vtr, Vector4 endVtr, float time, Object tar, float delayTime = 0)
        {
            return DOTween.To(() => vtr, x => vtr = x, endVtr, time).SetDelay(delayTime).SetTarget(tar);
        }
        public Tweener DoTweenVector3(tVector3 tvtr, Vector3 endVtr, float time, Object tar, float delayTime = 0)
        {
            // Unlike the other methods, the getter and setter go through tvtr.vtr instead of the
            // parameter itself.
            return DOTween.To(() => tvtr.vtr, x => tvtr.vtr = x, endVtr, time).SetDelay(delayTime).SetTarget(tar);
        }

        public Tweener DoTweenVector2(Vector2 vtr, Vector2 endVtr, float time, Object tar, float delayTime = 0)
        {
            return DOTween.To(() => vtr, x => vtr = x, endVtr, time).SetDelay(delayTime).SetTarget(tar);
        }
        public Tweener DoTweenInt(float val, float endVal, float time, Object tar, float delayTime = 0)
        {
            return DOTween.To(() => val, x => val = x, endVal, time).SetDelay(delayTime).SetTarget(tar);
        }

        public Tweener DoTweenFloat(float val, float endVal, float time, Object tar, float delayTime = 0)
        {
            return DOTween.To(() => val, x => val = x, endVal, time).SetDelay(delayTime).SetTarget(tar);
        }

        public Tweener DoTweenLong(float val, float endVal, float time, Object tar, float delayTime = 0)
        {
            return DOTween.To(() => val, x => val = x, endVal, time).SetDelay(delayTime).SetTarget(tar);
        }

        public Tweener DoTweenColor(Color color, Color endColor, float time, Object tar, float delayTime = 0)
        {
            return DOTween.To(() => color, x => color = x, endColor, time).SetDelay(delayTime).SetTarget(tar);
        }

        public void PlayTweener(Object tarObj)
        {
            DOTween.Play(tarObj);
        }
        public void PauseTweener(Object tarObj)
        {
            DOTween.Pause(tarObj);
        }

        /// <summary>
        /// b is passed as DOTween's complete flag: when true, the tweens jump to their end values
        /// before being killed.
        /// </summary>
        public void KillTweener(Object tarObj, bool b = false)
        {
            DOTween.Kill(tarObj, b);
        }
        public void KillAllTweener(bool b = false)
        {
            DOTween.KillAll(b);
        }

    }
}
