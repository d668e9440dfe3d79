/*
 * One saved paint record, filled by Room.SaveFurnitureData; ToPaintDataList returns a new list, so
 * changing it leaves paintIds as it is.
 */
using System.Collections.Generic;

namespace Tiny
{
    /// <summary>
    /// 地板或墙体各面的粉刷物品Id
    /// </summary>
    public class PaintData
    {
        public int eId;
        public int typeId;
        public List<int> paintIds = new List<int>();

        public List<int> ToPaintDataList()
        {
            return new List<int>(paintIds);
        }
    }
}
