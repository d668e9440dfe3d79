// Stand-in for DOTween's DOTween class (DG.Tweening): keeps the running tweens and advances them
// once a frame from UnityEngine.Engine.OnFrame; tweens whose target object was destroyed, or whose
// update throws, are killed. Target-based Kill/Play/Pause act on tweens that are not inside a Sequence.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static bool hooked;

        internal static T Add<T>(T t) where T : Tween
        {
            if (!hooked)
            {
                hooked = true;
                Engine.OnFrame += Update;
            }
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        private static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active)
                {
                    tweens.Remove(t);
                    continue;
                }
                if (t.target is Object o && o == null)
                {
                    TweenExtensions.Kill(t);
                    continue;
                }
                if (!t.playing || t.complete)
                    continue;
                float dt = deltaTime;
                if (t.delayElapsed < t.delay)
                {
                    t.delayElapsed += dt;
                    if (t.delayElapsed < t.delay)
                        continue;
                    dt = t.delayElapsed - t.delay;
                }
                try
                {
                    t.Goto(t.position + dt);
                }
                catch (System.Exception e)
                {
                    // As DOTween's safe mode: the failing tween is logged and dropped, the others run on.
                    Debug.LogException(e);
                    TweenExtensions.Kill(t);
                }
                if (t.complete && t.active)
                    TweenExtensions.Kill(t);
            }
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new ValueTweener<Vector2>(getter, setter, endValue, duration, Vector2.LerpUnclamped));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped));
        }

        public static Tweener To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
        {
            return Add(new ValueTweener<Vector4>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new ValueTweener<Color>(getter, setter, endValue, duration,
                (a, b, f) => new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f)));
        }

        /// <summary>
        /// This matches by target only; DOTween's Kill, Play and Pause also match tweens by the id
        /// set with SetId.
        /// </summary>
        private static List<Tween> WithTarget(object target)
        {
            return tweens.FindAll(t => t.active && Equals(t.target, target));
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> found = WithTarget(targetOrId);
            foreach (Tween t in found)
                t.Kill(complete);
            return found.Count;
        }

        public static int KillAll(bool complete = false)
        {
            List<Tween> all = tweens.FindAll(t => t.active);
            foreach (Tween t in all)
                t.Kill(complete);
            return all.Count;
        }

        public static int Play(object targetOrId)
        {
            List<Tween> found = WithTarget(targetOrId);
            foreach (Tween t in found)
                t.playing = true;
            return found.Count;
        }

        public static int Pause(object targetOrId)
        {
            List<Tween> found = WithTarget(targetOrId);
            foreach (Tween t in found)
                t.playing = false;
            return found.Count;
        }
    }
}
