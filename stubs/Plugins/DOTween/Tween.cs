// Stand-in for DOTween's tweens (DG.Tweening): a tween runs on the engine's frame loop (see
// DOTween.Update), after its delay, through its loops, and reaches its end value; a Sequence places
// tweens, intervals and callbacks on one timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        OutExpo,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public enum PathType
    {
        Linear,
    }

    public enum PathMode
    {
        Ignore,
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onStepComplete;

        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool speedBased;
        internal bool isSequenced;
        internal bool playing = true;
        internal bool active = true;
        internal bool started;
        internal bool complete;
        internal float delayElapsed;
        // Time played after the delay, over all loops.
        internal float position;

        // Called once, when the tween first plays: captures start values.
        protected virtual void Startup()
        {
        }

        // Sets the tween at time t (0..duration) of one loop.
        protected abstract void Apply(float t);

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        private int CompletedLoops(float pos)
        {
            int done = duration > 0 ? (int)(pos / duration) : (loops < 0 ? 0 : loops);
            return loops >= 0 && done > loops ? loops : done;
        }

        // Moves the tween to time `to` after its delay, firing step and complete callbacks on the way.
        internal void Goto(float to)
        {
            bool first = !started;
            if (first)
            {
                started = true;
                Startup();
            }
            float full = FullDuration;
            if (to > full)
                to = full;
            if (to < 0)
                to = 0;
            int prevDone = first || to < position ? 0 : CompletedLoops(position);
            position = to;
            int done = CompletedLoops(to);
            bool ended = loops >= 0 && to >= full;
            int loop = ended ? Math.Max(loops - 1, 0) : done;
            float inLoop = ended ? duration : to - done * duration;
            if (done > prevDone && !ended)
                Apply(loopType == LoopType.Yoyo && (done - 1) % 2 == 1 ? 0f : duration);
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - inLoop : inLoop);
            for (int i = prevDone; i < done && active; i++)
                onStepComplete?.Invoke();
            if (ended && !complete)
            {
                complete = true;
                onComplete?.Invoke();
            }
            else if (!ended)
            {
                complete = false;
            }
        }

        // Eased fraction of one loop at time t.
        protected float Eased(float t)
        {
            float f = duration > 0 ? Math.Min(Math.Max(t / duration, 0f), 1f) : 1f;
            switch (ease)
            {
                case Ease.Linear:
                    return f;
                case Ease.OutExpo:
                    return f >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * f);
                default:
                    return f * (2f - f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    // Tweens one value from what the getter gives at start to the end value.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly T endValue;
        private readonly Func<T, T, float, T> lerp;
        private T startValue;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        protected override void Startup()
        {
            startValue = getter();
        }

        protected override void Apply(float t)
        {
            setter(lerp(startValue, endValue, Eased(t)));
        }
    }

    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
        }

        private readonly List<Item> items = new List<Item>();
        private float lastTime = -1f;

        internal Sequence()
        {
            duration = 0f;
            ease = Ease.Linear;
        }

        private Sequence Add(float start, Tween t)
        {
            DOTween.Remove(t);
            t.isSequenced = true;
            items.Add(new Item { start = start, tween = t });
            duration = Math.Max(duration, start + t.delay + t.FullDuration);
            return this;
        }

        public Sequence Append(Tween t)
        {
            return Add(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            return Add(atPosition, t);
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { start = duration, callback = callback });
            return this;
        }

        /// <summary>
        /// This stub does not ease a Sequence's own timeline: its tweens and callbacks get the raw
        /// time t. In DOTween, SetEase on a Sequence eases the whole timeline.
        /// </summary>
        protected override void Apply(float t)
        {
            if (t < lastTime)
            {
                // A new loop: put the tweens back to their start, the last placed first.
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    if (items[i].tween != null && items[i].tween.started)
                        items[i].tween.Goto(0);
                }
                lastTime = -1f;
            }
            foreach (Item item in items.ToArray())
            {
                if (!active)
                    return;
                if (item.callback != null)
                {
                    if (lastTime < item.start && item.start <= t)
                        item.callback();
                    continue;
                }
                float local = t - item.start - item.tween.delay;
                if (local < 0)
                    continue;
                if (item.tween.complete && local >= item.tween.FullDuration)
                    continue;
                item.tween.Goto(local);
            }
            lastTime = t;
        }

        internal void KillChildren()
        {
            foreach (Item item in items)
            {
                if (item.tween != null)
                    item.tween.active = false;
            }
        }
    }
}
