/*
 * Creates and destroys state machines and ticks every live one once a frame. A machine created
 * during a tick is first ticked on the next frame; one destroyed during a tick is not ticked again.
 */
using System.Collections.Generic;

namespace Tiny.Fsm
{
    public class FsmManager
    {
        private readonly List<IFsmUpdater> m_Fsms = new List<IFsmUpdater>();
        private readonly List<IFsmUpdater> m_TempFsms = new List<IFsmUpdater>();

        public IFsm<T> CreateFsm<T>(string name, T owner, params FsmState<T>[] states) where T : class
        {
            Fsm<T> fsm = new Fsm<T>(name, owner, states);
            m_Fsms.Add(fsm);
            return fsm;
        }

        public void DestroyFsm<T>(IFsm<T> fsm) where T : class
        {
            IFsmUpdater updater = fsm as IFsmUpdater;
            if (updater != null && m_Fsms.Remove(updater))
            {
                updater.Shutdown();
            }
        }

        public void Update(float elapseSeconds, float realElapseSeconds)
        {
            m_TempFsms.Clear();
            m_TempFsms.AddRange(m_Fsms);
            foreach (IFsmUpdater fsm in m_TempFsms)
            {
                if (m_Fsms.Contains(fsm))
                {
                    fsm.Update(elapseSeconds, realElapseSeconds);
                }
            }
        }
    }
}
