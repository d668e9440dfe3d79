/*
 * Builds a node grid from the map dimensions and corner positions, and an A* searcher over that
 * grid. FindPath turns the world start and end positions into grid nodes, looks up the offset
 * table for the requested obstacle shape, runs the search, and delivers the results through the
 * callback before returning. After Clear both references are null, so FindPath then throws a
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.Astar
{
    /// <summary>
    /// A*寻路管理器
    /// </summary>
    public class AstarPathManager
    {
        public AstarPath APath { get; private set; }
        public AstarNodeManager ANodeManager { get; private set; }

        public AstarPathManager(float nodeRadius, float mapxWidth, float mapzWidth, int nodeCountX, int nodeCountZ,
            Vector3 leftBottomPos, Vector3 rightTopPos)
        {
            ANodeManager = new AstarNodeManager(nodeRadius, mapxWidth, mapzWidth, nodeCountX, nodeCountZ, leftBottomPos,
                rightTopPos);
            // Built from the node manager's grid and counts, so it must come after the node
            // manager.
            APath = new AstarPath(ANodeManager.Nodes, ANodeManager.NodeCountX, ANodeManager.NodeCountZ);
        }

        public void Clear()
        {
            APath = null;
            ANodeManager = null;
        }

        /// <summary>
        /// 寻路，excludeNodes是要排除的节点列表
        /// </summary>
        public void FindPath(int findId, List<AstarNode> excludeNodes,
            in Vector3 startPos, in Vector3 endPos, ObstacleLevel oLevel, ObstacleNodeShape shape, int rectScale,
            Action<int, List<Vector3>, List<AstarNode>, bool> callback)
        {
            // New lists are made on every call and filled by the search: one with path points, one
            // with closed nodes.
            List<Vector3> outlist = new List<Vector3>();
            List<AstarNode> closeNodes = new List<AstarNode>();
            var startNode = ANodeManager.GetNode(in startPos);
            var endNode = ANodeManager.GetNode(in endPos);
            int shapeX;
            // Returns the offset table for the chosen shape, which the search uses together with
            // rectScale.
            int[,] shapes = ANodeManager.GetShapeNode(out shapeX, shape);
            var success = APath.FindPath(findId, excludeNodes, startNode, endNode, in shape, shapes, rectScale, oLevel,
                outlist, closeNodes
            );
            // Runs synchronously, echoing findId so the caller can match a result to its request.
            callback(findId, outlist, closeNodes, success);
        }

        public void VisualAstar()
        {
        }
    }
}
