// Stand-in for DOTween's extension methods (DG.Tweening): tween settings and controls, and the
// shortcuts on Transform, RectTransform, Image, CanvasGroup and ScrollRect the game calls; a
// shortcut's target is the component it was called on.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            // Only PathTweener reads this flag in this stub, so a value tween keeps its duration
            // as seconds; in DOTween, SetSpeedBased also makes a value tween read its duration as
            // units per second.
            t.speedBased = isSpeedBased;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            PathTweener path = t as PathTweener;
            if (path != null)
                path.onWaypointChange = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Stops the tween (and a Sequence's tweens); with complete, it first jumps to its end.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.active)
                return;
            if (complete && t.loops >= 0)
                t.Goto(t.FullDuration);
            t.active = false;
            Sequence s = t as Sequence;
            if (s != null)
                s.KillChildren();
            DOTween.Remove(t);
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.playing = false;
            return t;
        }

        public static bool IsActive(this Tween t)
        {
            return t.active;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.playing && !t.complete;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener Add(Tweener t, object target)
        {
            t.target = target;
            return DOTween.Add(t);
        }

        private static Tweener Float(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f), target);
        }

        private static Tweener Vector(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped), target);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // Rotation shake on every axis, fading out, back to the start rotation at the end.
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength, int vibrato = 10)
        {
            Vector3 start = Vector3.zero;
            return Float(target, () =>
            {
                start = target.localEulerAngles;
                return 0f;
            }, f =>
            {
                // Unlike DOTween, which shakes in random directions, this stub turns all three
                // angles by the same fading sine, so every run repeats exactly.
                float angle = strength * (1f - f) * (float)Math.Sin(f * vibrato * 2 * Math.PI);
                target.localEulerAngles = start + new Vector3(angle, angle, angle);
            }, 1f, duration).SetEase(Ease.Linear);
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            return Add(new PathTweener(() => target.position, v => target.position = v, path, duration), target);
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Ignore, int resolution = 10)
        {
            return Add(new PathTweener(() => target.localPosition, v => target.localPosition = v, path, duration), target);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Add(new ValueTweener<Vector2>(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration,
                Vector2.LerpUnclamped), target);
        }

        public static Tweener DOAnchorPos3DY(this RectTransform target, float endValue, float duration)
        {
            return Float(target, () => target.anchoredPosition3D.y, y =>
            {
                Vector3 p = target.anchoredPosition3D;
                p.y = y;
                target.anchoredPosition3D = p;
            }, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return Float(target, () => target.verticalNormalizedPosition, v => target.verticalNormalizedPosition = v, endValue, duration);
        }
    }
}
