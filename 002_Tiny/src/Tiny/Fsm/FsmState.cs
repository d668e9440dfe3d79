/*
 * Base of a state of an IFsm<T>. OnInit runs once when the machine is created, OnEnter and OnLeave
 * around each stay (OnLeave with isShutdown true when the machine is destroyed), OnUpdate each
 * frame while current. A state may change the machine's state from any of these, OnEnter included.
 */
namespace Tiny.Fsm
{
    public abstract class FsmState<T> where T : class
    {
        protected internal virtual void OnInit(IFsm<T> fsm)
        {
        }

        protected internal virtual void OnEnter(IFsm<T> fsm)
        {
        }

        protected internal virtual void OnUpdate(IFsm<T> fsm, float elapseSeconds, float realElapseSeconds)
        {
        }

        protected internal virtual void OnLeave(IFsm<T> fsm, bool isShutdown)
        {
        }

        protected void ChangeState<TState>(IFsm<T> fsm) where TState : FsmState<T>
        {
            fsm.ChangeState<TState>();
        }
    }
}
