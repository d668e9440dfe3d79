/*
 * Plain fields only, with no logic or checks.
 */
using UnityEngine;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 房间里一件家具的存档数据：实例Id、物品Id(BuildItemConfig)、位置与朝向(房间坐标)
    /// </summary>
    public class FurnitureData
    {
        public int eId;
        public int typeId;
        public Vector3 pos;
        public float rotY;
    }
}
