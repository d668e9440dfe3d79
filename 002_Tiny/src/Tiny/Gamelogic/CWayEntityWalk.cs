/*
 * Per-entity walk data: the waypoint list, a distance threshold defaulting to 0.0025, and the
 * index of the current waypoint.
 */
namespace Tiny.Gamelogic
{
    using System.Collections.Generic;
    using UnityEngine;
    using Tiny.Config;
    using Tiny.SimpleECS;
    public class CWayEntityWalk : ComponentData<CWayEntityWalk>
    {
        public List<WayPointConfig> MovePoints;
        public float TargetSqlDist = 0.0025f;
        public int PointIndex;
    }
}
