/*
 * The names count the cells each footprint covers: one, four or nine.
 */
namespace Tiny.Astar
{
    /// <summary>
    /// 寻路者占用的格子形状：1格，2x2，3x3
    /// </summary>
    public enum ObstacleNodeShape
    {
        One,
        Four,
        Nine,
    }
}
