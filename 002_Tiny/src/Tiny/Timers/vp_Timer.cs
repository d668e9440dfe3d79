/*
 * Delayed calls on game time. In schedules a callback delay seconds from now; a Handle passed in
 * is bound to that call (dropping any call it held) and Cancel on it drops the call. The calls run
 * from the Update of a hidden timer object made on first use, which survives scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.Timers
{
    public class vp_Timer : MonoBehaviour
    {
        public delegate void Callback();

        public class Handle
        {
            internal Event m_Event;

            public void Cancel()
            {
                if (m_Event != null)
                {
                    m_Events.Remove(m_Event);
                    m_Event.handle = null;
                    m_Event = null;
                }
            }
        }

        internal class Event
        {
            public float dueTime;
            public Callback callback;
            public Handle handle;
        }

        private static readonly List<Event> m_Events = new List<Event>();
        private static vp_Timer m_Host;

        public static void In(float delay, Callback callback, Handle timerHandle = null)
        {
            if (m_Host == null)
            {
                m_Events.Clear();
                GameObject go = new GameObject("Timers");
                DontDestroyOnLoad(go);
                m_Host = go.AddComponent<vp_Timer>();
            }

            Event timerEvent = new Event();
            timerEvent.dueTime = Time.time + delay;
            timerEvent.callback = callback;
            if (timerHandle != null)
            {
                timerHandle.Cancel();
                timerHandle.m_Event = timerEvent;
                timerEvent.handle = timerHandle;
            }

            m_Events.Add(timerEvent);
        }

        private void Update()
        {
            List<Event> dueEvents = m_Events.FindAll(e => e.dueTime <= Time.time);
            foreach (Event timerEvent in dueEvents)
            {
                if (!m_Events.Remove(timerEvent))
                {
                    continue;
                }

                if (timerEvent.handle != null)
                {
                    timerEvent.handle.m_Event = null;
                    timerEvent.handle = null;
                }

                timerEvent.callback();
            }
        }
    }
}
