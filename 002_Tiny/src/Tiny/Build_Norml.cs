/*
 * Room state with nothing being placed: a tap on a placed item selects it.
 */
using Tiny.Fsm;

namespace Tiny
{
    public class Build_Norml : FsmState<Room>
    {
        protected internal override void OnEnter(IFsm<Room> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.roomState = RoomState.Norml;
        }
    }
}
