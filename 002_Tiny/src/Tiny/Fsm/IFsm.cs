/*
 * A finite state machine run for one owner. Start enters the first state; ChangeState leaves the
 * current state and enters the named one, which is current before its OnEnter runs.
 */
namespace Tiny.Fsm
{
    public interface IFsm<T> where T : class
    {
        T Owner { get; }

        void Start<TState>() where TState : FsmState<T>;

        void ChangeState<TState>() where TState : FsmState<T>;
    }
}
