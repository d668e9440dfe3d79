// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): listeners kept in order,
// Dispatch calls each of them; AddOnce listeners run on the next Dispatch only.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Plain listeners stay registered across dispatches; TakeListeners copies them plus the
    /// once-listeners and clears the latter before any runs, so a once-listener added during a
    /// dispatch waits for the next one. RemoveListener takes a callback out of both lists.
    /// </summary>
    public abstract class BaseSignal<D> where D : Delegate
    {
        private readonly List<D> listeners = new List<D>();
        private readonly List<D> onceListeners = new List<D>();

        public void AddListener(D callback)
        {
            if (!listeners.Contains(callback))
                listeners.Add(callback);
        }

        public void AddOnce(D callback)
        {
            if (!onceListeners.Contains(callback))
                onceListeners.Add(callback);
        }

        public void RemoveListener(D callback)
        {
            listeners.Remove(callback);
            onceListeners.Remove(callback);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
            onceListeners.Clear();
        }

        // Listeners as they stand when a dispatch starts; a listener may add or remove others.
        protected List<D> TakeListeners()
        {
            List<D> all = new List<D>(listeners);
            all.AddRange(onceListeners);
            onceListeners.Clear();
            return all;
        }
    }

    public class Signal : BaseSignal<Action>
    {
        public void Dispatch()
        {
            foreach (Action l in TakeListeners()) l();
        }
    }

    public class Signal<T1> : BaseSignal<Action<T1>>
    {
        public void Dispatch(T1 a)
        {
            foreach (Action<T1> l in TakeListeners()) l(a);
        }
    }

    public class Signal<T1, T2> : BaseSignal<Action<T1, T2>>
    {
        public void Dispatch(T1 a, T2 b)
        {
            foreach (Action<T1, T2> l in TakeListeners()) l(a, b);
        }
    }

    public class Signal<T1, T2, T3> : BaseSignal<Action<T1, T2, T3>>
    {
        public void Dispatch(T1 a, T2 b, T3 c)
        {
            foreach (Action<T1, T2, T3> l in TakeListeners()) l(a, b, c);
        }
    }

    public class Signal<T1, T2, T3, T4> : BaseSignal<Action<T1, T2, T3, T4>>
    {
        public void Dispatch(T1 a, T2 b, T3 c, T4 d)
        {
            foreach (Action<T1, T2, T3, T4> l in TakeListeners()) l(a, b, c, d);
        }
    }
}
