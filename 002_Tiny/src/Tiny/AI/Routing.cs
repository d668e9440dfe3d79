/*
 * A* search over a 2D grid of RoutingObject cells, with four-way moves of cost 1 and a
 * Manhattan-distance heuristic. Callers run IsRouting and then read GetRoute. The returned list is
 * the singleton's own list, and the next IsRouting clears it. Search costs and directions are
 * written into the map's cells themselves, while parent links are kept per search in a local
 * dictionary.
 */
using System.Collections.Generic;

namespace Tiny.AI
{
    /// <summary>
    /// 格子寻路(A*，上下左右四个方向)。行号向下增大，列号向右增大
    /// </summary>
    public class Routing
    {
        private static Routing m_instance;

        public static Routing Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new Routing();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// The path from the last successful search: start excluded, end included, ordered from
        /// start to end.
        /// </summary>
        private readonly List<RoutingObject> m_route = new List<RoutingObject>();

        /// <summary>
        /// 判断能否从起点走到终点，能走时记录路径(不含起点)供GetRoute取出
        /// </summary>
        public bool IsRouting(RoutingObject startObj, RoutingObject endObj, RoutingObject[,] mapArray)
        {
            // Cleared first, so that any failed search leaves an empty route.
            m_route.Clear();
            // Only the end cell is checked for isCanMove; the start cell may itself be blocked.
            if (startObj == null || endObj == null || !endObj.isCanMove)
            {
                return false;
            }

            // The first index is x, the row; the second is y, the column.
            int rows = mapArray.GetLength(0);
            int columns = mapArray.GetLength(1);
            List<RoutingObject> openList = new List<RoutingObject>();
            HashSet<RoutingObject> closeSet = new HashSet<RoutingObject>();
            Dictionary<RoutingObject, RoutingObject> parents = new Dictionary<RoutingObject, RoutingObject>();

            startObj.moveDistance = 0;
            startObj.targetDistance = Distance(startObj, endObj);
            startObj.moveSum = startObj.targetDistance;
            openList.Add(startObj);

            while (openList.Count > 0)
            {
                // Linear scan for the lowest moveSum, with ties going to the smaller
                // targetDistance. For example, between f=5,h=3 and f=5,h=1 the second cell is
                // chosen.
                RoutingObject cur = openList[0];
                for (int i = 1; i < openList.Count; i++)
                {
                    if (openList[i].moveSum < cur.moveSum ||
                        (openList[i].moveSum == cur.moveSum && openList[i].targetDistance < cur.targetDistance))
                    {
                        cur = openList[i];
                    }
                }
                openList.Remove(cur);
                closeSet.Add(cur);

                // The goal is tested when it is popped, not when it is found. With unit costs and
                // Manhattan distance, this makes the path a shortest one. If start equals end, the
                // route is empty and the result is true.
                if (cur == endObj)
                {
                    // Walks back through parents and inserts at the front. For start (0,0) and end
                    // (0,2), the route becomes [(0,1), (0,2)].
                    RoutingObject step = endObj;
                    while (step != startObj)
                    {
                        m_route.Insert(0, step);
                        step = parents[step];
                    }
                    return true;
                }

                // Up is x-1 because rows grow downward. Neighbours are tried in the order Up,
                // Down, Left, Right.
                AddNeighbour(cur, cur.x - 1, cur.y, Direction.Up, endObj, mapArray, rows, columns, openList, closeSet, parents);
                AddNeighbour(cur, cur.x + 1, cur.y, Direction.Down, endObj, mapArray, rows, columns, openList, closeSet, parents);
                AddNeighbour(cur, cur.x, cur.y - 1, Direction.Left, endObj, mapArray, rows, columns, openList, closeSet, parents);
                AddNeighbour(cur, cur.x, cur.y + 1, Direction.Right, endObj, mapArray, rows, columns, openList, closeSet, parents);
            }

            // The open list ran out, so the end cannot be reached and m_route stays empty.
            return false;
        }

        public List<RoutingObject> GetRoute()
        {
            return m_route;
        }

        private void AddNeighbour(RoutingObject cur, int x, int y, Direction dir, RoutingObject endObj,
            RoutingObject[,] mapArray, int rows, int columns, List<RoutingObject> openList,
            HashSet<RoutingObject> closeSet, Dictionary<RoutingObject, RoutingObject> parents)
        {
            if (x < 0 || y < 0 || x >= rows || y >= columns)
            {
                return;
            }
            RoutingObject next = mapArray[x, y];
            // Missing cells, blocked cells and closed cells are skipped.
            if (next == null || !next.isCanMove || closeSet.Contains(next))
            {
                return;
            }
            int moveDistance = cur.moveDistance + 1;
            bool inOpen = openList.Contains(next);
            // An open cell is re-parented only by a strictly shorter path, so on equal cost the
            // first parent is kept.
            if (inOpen && moveDistance >= next.moveDistance)
            {
                return;
            }
            next.moveDistance = moveDistance;
            next.targetDistance = Distance(next, endObj);
            next.moveSum = next.moveDistance + next.targetDistance;
            // Records the step direction from the chosen parent; it is overwritten if a shorter
            // parent is found later.
            next.direction = dir;
            parents[next] = cur;
            if (!inOpen)
            {
                openList.Add(next);
            }
        }

        private int Distance(RoutingObject a, RoutingObject b)
        {
            return System.Math.Abs(a.x - b.x) + System.Math.Abs(a.y - b.y);
        }
    }
}
