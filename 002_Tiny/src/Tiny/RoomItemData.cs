/*
 * One count per item-type and deal-type pair; nothing here merges duplicate pairs.
 */
using Tiny.Gamelogic;

namespace Tiny
{
    /// <summary>
    /// 一次装修中同一物品同一处理方式的件数，保存房间时交给服务器结算
    /// </summary>
    public class RoomItemData
    {
        public int itemTypeId;
        public DealType dealType;
        public int count;
    }
}
