/*
 * A coroutine run on TaskManager that can be paused, resumed, stopped and started again. The
 * wrapped enumerator keeps its place: Start after Stop or Pause carries on where it was. Running
 * turns false when the coroutine ends or is stopped.
 */
using System.Collections;

namespace Tiny.Coroutine
{
    public class Task
    {
        private readonly string m_Name;
        private readonly IEnumerator m_Coroutine;
        private bool m_Running;
        private bool m_Paused;

        public Task(string name, IEnumerator coroutine, bool autoStart = true)
        {
            m_Name = name;
            m_Coroutine = coroutine;
            if (autoStart)
            {
                Start();
            }
        }

        public bool Running => m_Running;

        public bool Paused => m_Paused;

        public void Start()
        {
            if (m_Running)
            {
                return;
            }

            m_Running = true;
            m_Paused = false;
            TaskManager.Instance.StartCoroutine(CallWrapper());
        }

        public void Stop()
        {
            m_Running = false;
        }

        public void Pause()
        {
            m_Paused = true;
        }

        public void Resume()
        {
            m_Paused = false;
        }

        private IEnumerator CallWrapper()
        {
            while (m_Running)
            {
                if (m_Paused)
                {
                    yield return null;
                }
                else if (m_Coroutine != null && m_Coroutine.MoveNext())
                {
                    yield return m_Coroutine.Current;
                }
                else
                {
                    m_Running = false;
                }
            }
        }

        public override string ToString()
        {
            return m_Name;
        }
    }
}
