/*
 * String constants, not an enum; each value equals its own name.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// 装修物品的功能类型 (BuildItemConfig.ItemType)
    /// </summary>
    public static class ItemType
    {
        public const string Bed = "Bed";
        public const string Door = "Door";
        public const string BrushWall = "BrushWall";
        public const string BrushGround = "BrushGround";
    }
}
