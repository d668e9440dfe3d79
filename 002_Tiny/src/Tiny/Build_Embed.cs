/*
 * Room state while a door is chosen: a tap on a wall puts the door into it.
 */
using Tiny.Fsm;
using Tiny.Gamelogic;

namespace Tiny
{
    public class Build_Embed : FsmState<Room>
    {
        protected internal override void OnEnter(IFsm<Room> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.roomState = RoomState.Embed;
            RenovationSignal.SwitchPaintReturnBtnSignal.Dispatch(true);
        }
    }
}
