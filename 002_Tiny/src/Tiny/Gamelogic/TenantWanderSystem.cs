/*
 * Moves a tenant along random navigation paths in the current room until the component reports it
 * is done. Start asks the room for a random path from the tenant's position, flattens the points,
 * and derives the arrival distance from the move speed. Update steps the tenant toward the current
 * point, advances when close enough, and requests a fresh path after the last point. Once data.End
 * is set, the component removes itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客随机走动
    /// </summary>
    [Component(typeof(CTenantWander))]
    public class TenantWanderSystem : ComponentSystem<CTenantWander>
    {
        /// <summary>
        /// This is a squared arrival distance held on the system and recomputed in every Start, so
        /// all wandering tenants use the value from the latest Start.
        /// </summary>
        float SqlStopDist = 0f;

        protected override void Start(CTenantWander data)
        {
            base.Start(data);
            data.Start(data);

            TenantData td = (TenantData)data.Data;

            data.Points.Clear();
            CTenantView view = data.Entity.Get<CTenantView>();

            PathStatus ps;
            Singleton<RoomDataManager>.Instance.CurRoomData.GetNavRandomPosition(view.NavAgent, td.Position, data.Points, out ps);
            data.Index = 0;
            // The distance is sqrt(speed / 30). With TenantMoveSpeed 3, 3 / 30 = 0.1 and the root
            // is about 0.316, so a point counts as reached within about 0.56 units.
            SqlStopDist = (float)Math.Sqrt(Singleton<GameData>.Instance.TenantMoveSpeed / 30f);

            Path2D(data);
        }
        protected override void Update(CTenantWander data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);

            TenantData td = (TenantData)data.Data;
            if (!data.End)
            {
                if (data.Index >= data.Points.Count)
                {
                    data.Index = data.Points.Count - 1;
                }
                Vector3 v3 = data.Points[data.Index];
                // Path points are stored with y 0; here the tenant's spawn height is put back so
                // the target sits at the tenant's height.
                v3.y = td.SpawnOffsetY;
                Vector3 toPoint = v3 - td.Position;
                if (toPoint.sqrMagnitude <= SqlStopDist)
                {
                    data.Index++;
                    if (data.Index >= data.Points.Count)
                    {
                        data.Points.Clear();
                        CTenantView tv = data.Entity.Get<CTenantView>();
                        PathStatus ps;
                        Singleton<RoomDataManager>.Instance.CurRoomData.GetNavRandomPosition(tv.NavAgent, td.Position, data.Points, out ps);
                        data.Index = 0;

                        Path2D(data);
                    }
                }
                else
                {
                    td.Rotation = Quaternion.LookRotation(toPoint);
                    td.Position += toPoint.normalized * Singleton<GameData>.Instance.TenantMoveSpeed * deltaTime;
                }
            }
            else
            {
                //随机游走结束,移除。
                td.E.RemoveComponent<CTenantWander>();
            }
        }
        protected override void Remove(CTenantWander data)
        {
            base.Remove(data);
        }

        protected void Path2D(CTenantWander data)
        {
            for (int i = 0; i < data.Points.Count; i++)
            {
                Vector3 pos = data.Points[i];
                pos.y = 0;
                data.Points[i] = pos;
            }
        }
    }
}
