/*
 * Avatar placements numbered by declared order, so left is 0 and none 3.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// GuideConfig.AvatarPos
    /// </summary>
    public enum BustPosType
    {
        left,
        right,
        icon,
        none
    }
}
