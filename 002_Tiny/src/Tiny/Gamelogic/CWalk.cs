/*
 * Base of a tenant walk. Each Update moves the tenant at TenantMoveSpeed toward the next point of
 * CurPaths, and after the last point toward TargetPosition. On reaching TargetPosition it sets
 * IsArrive and the tenant's WalkArrive.
 */
namespace Tiny.Gamelogic
{
    using UnityEngine;

    /// <summary>
    /// 租客沿寻路点走向目标位置，到达后通知行为系统
    /// </summary>
    public abstract class CWalk<T> : CState<T> where T : CWalk<T>, new()
    {
        public Vector3 TargetPosition;
        public bool IsArrive;
        private int m_pathIndex;

        public override void Start(T data)
        {
            base.Start(data);
            data.m_pathIndex = 0;
        }

        public override void Update(T data, float deltaTime)
        {
            if (data.IsArrive)
            {
                return;
            }
            // Data must be a TenantData, or this cast throws.
            TenantData td = (TenantData)data.Data;
            float speed = Singleton<GameData>.Instance.TenantMoveSpeed;
            // A point counts as reached when the squared distance is at most sqrt(speed/30); a
            // speed of 3 gives sqrt(0.1), about 0.32.
            float stopDist = Mathf.Sqrt(speed / 30f);

            Vector3 target = data.m_pathIndex < td.CurPaths.Count ? td.CurPaths[data.m_pathIndex] : data.TargetPosition;
            // Each point's height is set to the tenant's SpawnOffsetY before the distance is
            // taken.
            target.y = td.SpawnOffsetY;
            Vector3 dis = target - td.Position;
            if (dis.sqrMagnitude <= stopDist)
            {
                if (data.m_pathIndex < td.CurPaths.Count)
                {
                    data.m_pathIndex++;
                }
                else
                {
                    data.IsArrive = true;
                    td.WalkArrive = true;
                }
            }
            else
            {
                td.Rotation = Quaternion.LookRotation(dis);
                td.Position += dis.normalized * speed * deltaTime;
            }
        }
    }
}
