/*
 * Two constant BuildItemConfig ids, the floor first and the wall second.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// 房间原始墙纸、地板的物品Id (BuildItemConfig)
    /// </summary>
    public static class DefItemId
    {
        public const int defPaintFloor = 30001;
        public const int defPaintWall = 30002;
    }
}
