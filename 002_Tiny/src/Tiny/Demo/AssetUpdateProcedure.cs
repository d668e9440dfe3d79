/*
 * Defines a procedure that, on entry, runs the base entry logic and then switches the owning state
 * machine straight to UpdateProcedure.
 */
namespace Tiny.Demo
{
    /// <summary>
    /// 检查更新
    /// </summary>
    public class AssetUpdateProcedure : ProcedureBase
    {
        protected internal override void OnEnter(Fsm.IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            ChangeState<UpdateProcedure>(procedureOwner);
        }

        protected internal override void OnLeave(Fsm.IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
            base.OnLeave(procedureOwner, isShutdown);
        }
    }
}
