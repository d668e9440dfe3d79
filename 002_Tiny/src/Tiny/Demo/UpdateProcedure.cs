/*
 * Defines a procedure whose enter and leave steps only call the base ProcedureBase behaviour and
 * add nothing of their own.
 */
namespace Tiny.Demo
{
    public class UpdateProcedure : ProcedureBase
    {
        protected internal override void OnEnter(Fsm.IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
        }

        protected internal override void OnLeave(Fsm.IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
            base.OnLeave(procedureOwner, isShutdown);
        }
    }
}
