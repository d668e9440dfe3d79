/*
 * Room state while the current item is being placed or moved: every frame it checks whether the
 * item may stand where it is and tells the renovation screen when that changes.
 */
using Tiny.Fsm;
using Tiny.Gamelogic;
using Tiny.Utility;

namespace Tiny
{
    public class Build_Put : FsmState<Room>
    {
        /// <summary>
        /// Last result of Room.CanPut for the current item; OnUpdate compares against it so the
        /// state change and the signal happen only when the answer flips.
        /// </summary>
        private bool putable;

        protected internal override void OnEnter(IFsm<Room> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.roomState = RoomState.Norml;
            Furniture f = MonoSingleton<BuildManager>.Instance.curFurniture;
            // An item that is placed but not selected is marked selected first, so SetState below
            // sees a placed state and keeps it in the HasPut pair instead of switching it to a
            // NoPut state.
            if (f.state == FurnitureState.HasPut_NoSelect)
            {
                f.SetState(FurnitureState.HasPut_Select);
            }
            putable = fsm.Owner.CanPut(f);
            SetState(f, putable);
            RenovationSignal.ItemPutableSignal.Dispatch(putable);
        }

        protected internal override void OnUpdate(IFsm<Room> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            Furniture f = MonoSingleton<BuildManager>.Instance.curFurniture;
            // There is nothing to check while BuildManager has no current item.
            if (f == null)
            {
                return;
            }
            bool now = fsm.Owner.CanPut(f);
            if (now != putable)
            {
                putable = now;
                SetState(f, putable);
                RenovationSignal.ItemPutableSignal.Dispatch(putable);
            }
        }

        /// <summary>
        /// Keeps placed-or-not and sets allowed-or-not: a placed item becomes HasPut_Select or
        /// HasPut_NoAllow, any other item NoPut_AllowPut or NoPut_NoAllow. HasPut_NoSelect counts
        /// as not placed here.
        /// </summary>
        private void SetState(Furniture f, bool allow)
        {
            bool hasPut = f.state == FurnitureState.HasPut_Select || f.state == FurnitureState.HasPut_NoAllow;
            if (hasPut)
            {
                f.SetState(allow ? FurnitureState.HasPut_Select : FurnitureState.HasPut_NoAllow);
            }
            else
            {
                f.SetState(allow ? FurnitureState.NoPut_AllowPut : FurnitureState.NoPut_NoAllow);
            }
        }
    }
}
