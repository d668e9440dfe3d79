/*
 * Per-tile data read by the router and GridManager: grid coordinates, distance scores,
 * walkability, occupancy flag and renderer.
 */
using UnityEngine;

namespace Tiny.AI
{
    public class RoutingObject : MonoBehaviour {
        public int x; //Grid所在的x坐标
        public int y; //Grid所在的y坐标
        public int targetDistance; //当前Grid到最终目标的格子数
        public int moveDistance; //当前Grid到起始点的格子数
        public int moveSum;//当前的格子总格子数
        public bool isCanMove;//此格子上面有没有障碍物
        public Direction direction;//当前格子相对于上一个格子的方向

        public bool isOccupy;

        public SpriteRenderer spriteRenderer;
    }
}
