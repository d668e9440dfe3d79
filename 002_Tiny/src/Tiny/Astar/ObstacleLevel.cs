/*
 * Ordered levels; AstarPath compares them with >=, so declaration order decides blocking.
 */
namespace Tiny.Astar
{
    /// <summary>
    /// 障碍等级：寻路者只能通过等级低于自己的障碍格子
    /// </summary>
    public enum ObstacleLevel
    {
        None,
        Light,
        Heavy,
    }
}
