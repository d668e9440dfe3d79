/*
 * Divides a rectangular map, starting at leftBottomPos, into nodeCountX by nodeCountZ cells and
 * creates one AstarNode per cell at the cell centre. GetNode maps any world position to a cell,
 * clamped to the map edge, and GetShapeNode gives the cell offsets an obstacle shape covers.
 */
using UnityEngine;

namespace Tiny.Astar
{
    /// <summary>
    /// A*寻路格子管理：把地图按格子数分割，格子中心为寻路点
    /// </summary>
    public class AstarNodeManager
    {
        public AstarNode[,] Nodes { get; private set; }
        public int NodeCountX { get; private set; }
        public int NodeCountZ { get; private set; }
        public float NodeRadius { get; private set; }

        private readonly Vector3 m_leftBottomPos;
        private readonly float m_nodeWidthX;
        private readonly float m_nodeWidthZ;

        public AstarNodeManager(float nodeRadius, float mapxWidth, float mapzWidth, int nodeCountX, int nodeCountZ,
            Vector3 leftBottomPos, Vector3 rightTopPos)
        {
            NodeRadius = nodeRadius;
            NodeCountX = nodeCountX;
            NodeCountZ = nodeCountZ;
            m_leftBottomPos = leftBottomPos;
            // Cell size is width divided by count. For a width of 20 over 10 cells, each cell is 2
            // wide, and node 3 sits at left + 7.
            m_nodeWidthX = mapxWidth / nodeCountX;
            m_nodeWidthZ = mapzWidth / nodeCountZ;

            Nodes = new AstarNode[nodeCountX, nodeCountZ];
            for (int x = 0; x < nodeCountX; x++)
            {
                for (int z = 0; z < nodeCountZ; z++)
                {
                    // Every node takes leftBottomPos.y as its height, so the grid is flat.
                    Vector3 pos = new Vector3(leftBottomPos.x + (x + 0.5f) * m_nodeWidthX, leftBottomPos.y,
                        leftBottomPos.z + (z + 0.5f) * m_nodeWidthZ);
                    Nodes[x, z] = new AstarNode(x, z, pos);
                }
            }
        }

        /// <summary>
        /// 位置所在的格子，地图外的位置取最近的边缘格子
        /// </summary>
        public AstarNode GetNode(in Vector3 pos)
        {
            // Floor, then clamp. For example, left + 7 maps to 3, and left − 1 maps to −1, which
            // is clamped to 0.
            int x = Mathf.Clamp(Mathf.FloorToInt((pos.x - m_leftBottomPos.x) / m_nodeWidthX), 0, NodeCountX - 1);
            int z = Mathf.Clamp(Mathf.FloorToInt((pos.z - m_leftBottomPos.z) / m_nodeWidthZ), 0, NodeCountZ - 1);
            return Nodes[x, z];
        }

        /// <summary>
        /// 形状占用的格子偏移(每行x,z)，shapeX为偏移个数
        /// </summary>
        public int[,] GetShapeNode(out int shapeX, ObstacleNodeShape shape)
        {
            int[,] shapes;
            if (shape == ObstacleNodeShape.Four)
            {
                // Four covers the 2×2 block toward +x and +z from the anchor, Nine the 3×3 block
                // centred on it, and any other shape only the anchor. Offsets are not
                // bounds-checked here.
                shapes = new int[,] { { 0, 0 }, { 1, 0 }, { 0, 1 }, { 1, 1 } };
            }
            else if (shape == ObstacleNodeShape.Nine)
            {
                shapes = new int[,]
                {
                    { -1, -1 }, { 0, -1 }, { 1, -1 }, { -1, 0 }, { 0, 0 }, { 1, 0 }, { -1, 1 }, { 0, 1 }, { 1, 1 }
                };
            }
            else
            {
                shapes = new int[,] { { 0, 0 } };
            }
            // shapeX is the number of offset rows (4, 9 or 1), not a width.
            shapeX = shapes.GetLength(0);
            return shapes;
        }
    }
}
