/*
 * Moves a toy car or person around a fixed loop of waypoints. Start picks the point list for the
 * entity type, begins at the waypoint nearest the entity, sets an arrival distance from the speed,
 * and sets the walk clip for WayEntityClipSystem to play. Update moves toward the current
 * waypoint; within that distance it advances, wrapping from the last waypoint back to the first.
 */
using System;
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 无人柜玩具人物移动系统
    /// </summary>
    [Component(typeof(CWayEntityWalk))]
    public class WayEntityWalkSystem : ComponentSystem<CWayEntityWalk>
    {
        private float m_targetSqlDist = 0.25f;
        protected override void Start(CWayEntityWalk data)
        {
            base.Start(data);

            WayEntityData wd = (WayEntityData)data.Data;
            if (wd.ConfigData.EntityTypeEnum == WayMoveEntityType.Car)
            {
                data.MovePoints = Singleton<WayEntityDataManager>.Instance.CarMovePoints;
            }
            else if (wd.ConfigData.EntityTypeEnum == WayMoveEntityType.Peple)
            {
                data.MovePoints = Singleton<WayEntityDataManager>.Instance.PepleMovePoints;
            }

            float minDist = float.MaxValue;
            int minIndex = 0;

            // This is a linear search on squared distance; on a tie the lower index wins because
            // the comparison is strict.
            for (int i = 0; i < data.MovePoints.Count; i++)
            {
                WayPointConfig config = data.MovePoints[i];
                float dist = (wd.Position - config.PointV3).sqrMagnitude;
                if (dist < minDist)
                {
                    minDist = dist;
                    minIndex = i;
                }
            }

            data.PointIndex = minIndex;
            float frameStep = wd.ConfigData.MoveSpeed / 30f;
            // frameStep is the distance covered in one frame at 30 fps. At speed 3 it is 0.1, so
            // max(0.316, 0.01) = 0.316. At speed 60 it is 2, so max(1.414, 4) = 4, the square of
            // one full step.
            data.TargetSqlDist = Mathf.Max((float)Math.Sqrt(frameStep), frameStep * frameStep);

            CWayEntityClip wayEntityClip = data.Entity.Get<CWayEntityClip>();
            wayEntityClip.NextClip = ClipHash.Walk;
        }
        protected override void Update(CWayEntityWalk data, float deltaTime)
        {
            base.Update(data, deltaTime);
            WayEntityData wd = (WayEntityData)data.Data;
            Vector3 dir = data.MovePoints[data.PointIndex].PointV3 - wd.Position;
            if (dir.sqrMagnitude <= data.TargetSqlDist)
            {
                data.PointIndex = data.PointIndex + 1;
                if (data.PointIndex >= data.MovePoints.Count)
                {
                    data.PointIndex = 0;
                }
            }
            else
            {
                wd.Position = wd.Position + dir.normalized * wd.ConfigData.MoveSpeed * deltaTime;
                wd.Rotation = Quaternion.LookRotation(dir);
            }
        }
    }
}
