/*
 * Room state while a paint is chosen: a tap on the floor (RuleType 5) or a wall (RuleType 6)
 * paints it.
 */
using Tiny.Fsm;
using Tiny.Gamelogic;

namespace Tiny
{
    public class Build_Paint : FsmState<Room>
    {
        protected internal override void OnEnter(IFsm<Room> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.roomState = RoomState.Paint;
            RenovationSignal.SwitchPaintReturnBtnSignal.Dispatch(true);
        }
    }
}
