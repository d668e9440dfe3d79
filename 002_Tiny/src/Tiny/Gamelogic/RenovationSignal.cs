/*
 * Static strange signals that act as a shared event bus between the renovation UI, the 3D room and
 * build logic. Any code can add listeners or dispatch without holding a reference to the other
 * side. Because the fields are static, listeners stay attached across screen instances until they
 * are removed. Type parameters are the payload, for example an item id with a UI type for
 * selection.
 */
using strange.extensions.signal.impl;
using Tiny.Config;
using Tiny.Fsm;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class RenovationSignal
    {
        public static Signal<int, SltUIType> SltItemSignal = new Signal<int, SltUIType>();

        public static Signal SltNullItemSignal = new Signal();

        public static Signal<Furniture> SltItem3DSignal = new Signal<Furniture>();

        public static Signal<IFsm<Room>> RotItemSignal = new Signal<IFsm<Room>>();
        
        public static Signal AIPtRotItemSignal = new Signal();

        public static Signal RotCameraSignal = new Signal();

        public static Signal<bool> SwitchFixWallColliderSignal = new Signal<bool>();

        public static Signal<bool> IsSltItemSignal = new Signal<bool>();
        
        public static Signal RecoveryArrowSignal = new Signal();

        public static Signal<bool> CtrlableItemSignal = new Signal<bool>();

        public static Signal<bool> ItemPutableSignal = new Signal<bool>();

        /// <summary>
        /// Same parameter order (config, int, int) as RenovationRentView.UpdateTaskDataByPaint,
        /// which adds the config's UseCost.
        /// </summary>
        public static Signal<BuildItemConfig, int, int> PaintSignal = new Signal<BuildItemConfig, int, int>();

        /// <summary>
        /// Payload (int, config) matches RenovationRentView.AddItemEvent, which adds UseCost to the
        /// shown cost.
        /// </summary>
        public static Signal<int, BuildItemConfig> AddItemSignal = new Signal<int, BuildItemConfig>();
        
        /// <summary>
        /// Payload matches RenovationRentView.DelItemEvent, which subtracts SellCost from the shown
        /// cost.
        /// </summary>
        public static Signal<int, BuildItemConfig> DelItemSignal = new Signal<int, BuildItemConfig>();

        public static Signal<bool, int, int> BusinessWallSignal = new Signal<bool, int, int>();

        public static Signal<int, int, int> WallChangeSignal = new Signal<int, int, int>();

        public static Signal<int> UnlockItemSignal = new Signal<int>();

        public static Signal<Vector3> PlayParticleSignal = new Signal<Vector3>();

        public static Signal<Vector3> AutoDragToSltSignal = new Signal<Vector3>();
        
        public static Signal AllTaskOverSignal = new Signal();
        
        public static Signal RefreshRenterDataSignal = new Signal();
        
        public static Signal RefreshFinenessSignal = new Signal();
        
        public static Signal ClickItemTypeSignal = new Signal();
        
        public static Signal<bool> SwitchPaintReturnBtnSignal = new Signal<bool>();
        
        public static Signal PaintDownSignal = new Signal();
        
        public static Signal PaintExitSignal = new Signal();
        
        public static Signal ScreenExitSignal = new Signal();

        public static Signal HideRootOverSignal = new Signal();

        public static Signal ErrorExitSignal = new Signal();

        public static Signal<Room> RebuildFixWallSignal = new Signal<Room>();

        public static Signal Hide3DCameraSignal = new Signal();
        
        /// <summary>
        /// Carries a callback and a float; what the listener does with them is up to the listener.
        /// </summary>
        public static Signal<System.Action, float> TransitionCameraSignal = new Signal<System.Action, float>();
    }
}
