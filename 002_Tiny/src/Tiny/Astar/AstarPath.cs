/*
 * Eight-way A* over a fixed grid: a node can be stepped on only if every footprint cell is on the
 * grid, below the mover's obstacle level and not in the excluded list. FindPath picks the best
 * open node by linear scan and asks CanPass about each neighbour. Distance gives the octile cost,
 * used both as step cost and as heuristic. ResetNode clears node fields lazily for each search,
 * and because those fields live on the shared grid nodes, two searches on one grid must not run at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.Astar
{
    /// <summary>
    /// A*寻路(八方向)，寻路者的形状占用的格子都要可通过
    /// </summary>
    public class AstarPath
    {
        private readonly AstarNode[,] m_nodes;
        private readonly int m_countX;
        private readonly int m_countZ;
        /// <summary>
        /// Incremented for each FindPath call. A node whose FindId differs has not been touched in
        /// this search and is reset on its first visit, so the grid never needs a full clear.
        /// </summary>
        private int m_searchIndex;

        public AstarPath(AstarNode[,] nodes, int nodeCountX, int nodeCountZ)
        {
            m_nodes = nodes;
            m_countX = nodeCountX;
            m_countZ = nodeCountZ;
        }

        /// <summary>
        /// 找到路径时outlist为起点到终点的格子位置，closeNodes为搜索过的格子
        /// </summary>
        public bool FindPath(int findId, List<AstarNode> excludeNodes, AstarNode startNode, AstarNode endNode,
            in ObstacleNodeShape shape, int[,] shapes, int rectScale, ObstacleLevel oLevel,
            List<Vector3> outlist, List<AstarNode> closeNodes)
        {
            List<AstarNode> openList = new List<AstarNode>();
            int search = ++m_searchIndex;
            ResetNode(startNode, search);
            // The start node is never tested with CanPass, so a search can begin on a blocked
            // cell.
            startNode.H = Distance(startNode, endNode);
            openList.Add(startNode);

            while (openList.Count > 0)
            {
                // Linear scan for the lowest F, with ties going to the smaller H, so each pick
                // costs time proportional to the open list size.
                AstarNode cur = openList[0];
                for (int i = 1; i < openList.Count; i++)
                {
                    if (openList[i].F < cur.F || (openList[i].F == cur.F && openList[i].H < cur.H))
                    {
                        cur = openList[i];
                    }
                }
                openList.Remove(cur);
                cur.IsClose = true;
                closeNodes.Add(cur);

                // Walks Parent links back to the start, whose Parent is null after ResetNode.
                // Inserting at index 0 leaves the positions ordered from start to end. If
                // startNode equals endNode, a single position is added.
                if (cur == endNode)
                {
                    AstarNode step = endNode;
                    while (step != null)
                    {
                        outlist.Insert(0, step.Position);
                        step = step.Parent;
                    }
                    return true;
                }

                for (int dx = -1; dx <= 1; dx++)
                {
                    for (int dz = -1; dz <= 1; dz++)
                    {
                        if (dx == 0 && dz == 0)
                        {
                            continue;
                        }
                        int x = cur.X + dx;
                        int z = cur.Z + dz;
                        if (x < 0 || z < 0 || x >= m_countX || z >= m_countZ)
                        {
                            continue;
                        }
                        AstarNode next = m_nodes[x, z];
                        // The reset must come before the IsClose test, or a closed flag left by an
                        // earlier search would wrongly skip this node.
                        if (next.FindId != search)
                        {
                            ResetNode(next, search);
                        }
                        if (next.IsClose || !CanPass(next, excludeNodes, shapes, rectScale, oLevel))
                        {
                            continue;
                        }
                        float g = cur.G + Distance(cur, next);
                        // Contains is a linear search. A node that is already open is updated, and
                        // its Parent rewired to cur, only when the new G is strictly lower.
                        bool inOpen = openList.Contains(next);
                        if (inOpen && g >= next.G)
                        {
                            continue;
                        }
                        next.G = g;
                        next.H = Distance(next, endNode);
                        next.Parent = cur;
                        if (!inOpen)
                        {
                            openList.Add(next);
                        }
                    }
                }
            }

            return false;
        }

        private bool CanPass(AstarNode node, List<AstarNode> excludeNodes, int[,] shapes, int rectScale,
            ObstacleLevel oLevel)
        {
            int count = shapes.GetLength(0);
            for (int i = 0; i < count; i++)
            {
                // Each shape row is a cell offset scaled by rectScale; e.g. row (1,-1) with
                // rectScale 2 tests (X+2, Z-2). A footprint cell off the grid blocks the node.
                int x = node.X + shapes[i, 0] * rectScale;
                int z = node.Z + shapes[i, 1] * rectScale;
                if (x < 0 || z < 0 || x >= m_countX || z >= m_countZ)
                {
                    return false;
                }
                AstarNode n = m_nodes[x, z];
                // Relies on the declared order None, Light, Heavy. With oLevel Heavy a Light cell
                // passes and a Heavy one blocks; with oLevel Light both block; None cells never
                // block.
                if (n.Level >= oLevel && n.Level != ObstacleLevel.None)
                {
                    return false;
                }
                if (excludeNodes != null && excludeNodes.Contains(n))
                {
                    return false;
                }
            }
            return true;
        }

        private void ResetNode(AstarNode node, int search)
        {
            node.FindId = search;
            node.G = 0;
            node.H = 0;
            node.Parent = null;
            node.IsClose = false;
        }

        private float Distance(AstarNode a, AstarNode b)
        {
            int dx = Mathf.Abs(a.X - b.X);
            int dz = Mathf.Abs(a.Z - b.Z);
            // Octile distance: diagonal steps cost 1.4142 and straight ones 1; e.g. dx=3, dz=1
            // gives 1*1.4142 + 2 = 3.4142.
            return Mathf.Min(dx, dz) * 1.4142f + Mathf.Abs(dx - dz);
        }
    }
}
