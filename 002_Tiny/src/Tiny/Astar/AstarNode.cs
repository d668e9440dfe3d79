/*
 * One cell of the A* grid: its X/Z index, its world centre and its obstacle level, plus per-search
 * state (G, H, Parent, IsClose, FindId) that a search overwrites. F is G plus H.
 */
using UnityEngine;

namespace Tiny.Astar
{
    /// <summary>
    /// A*寻路格子
    /// </summary>
    public class AstarNode
    {
        public int X;
        public int Z;
        public Vector3 Position;
        public ObstacleLevel Level = ObstacleLevel.None;

        public int FindId = -1;
        public float G;
        public float H;
        public AstarNode Parent;
        public bool IsClose;

        public float F
        {
            get { return G + H; }
        }

        public AstarNode(int x, int z, Vector3 position)
        {
            X = x;
            Z = z;
            Position = position;
        }
    }
}
