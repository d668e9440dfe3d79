/*
 * Which way a routing step moved from its parent cell.
 */
namespace Tiny.AI
{
    /// <summary>
    /// 格子相对于上一个格子的方向
    /// </summary>
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right,
    }
}
