/*
 * Shows a pooled focus marker under a tenant's feet while TenantData.ShowFoucs is set. Start fixes
 * the marker's offset, asset id and rotation. Update spawns the marker once and then moves it
 * after the tenant every frame. When the flag clears or the component is removed, DestoryFoucs
 * returns the marker to the pool and marks the view hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;
using Random = UnityEngine.Random;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客脚下面板与脚下动作资源系统
    /// </summary>
    [Component(typeof(CTenantFootView))]
    public class TenantFootViewSystem : ComponentSystem<CTenantFootView>
    {
        Pool m_pool;
        public override void Init()
        {
            m_pool = PoolManager.Create();
        }
        protected override void Start(CTenantFootView data)
        {
            base.Start(data);
            TenantData td = (TenantData)data.Data;
            // Lifts the marker 0.1 above the tenant, so a tenant at (2, 0, 5) puts it at (2, 0.1,
            // 5).
            data.OffsetPosition = new Vector3(0, 0.1f, 0);
            data.FoucsAssetId = "TenantFocus";
            data.Rotation = Quaternion.AngleAxis(90, Vector3.right);
        }
        protected override void Update(CTenantFootView data, float deltaTime)
        {
            TenantData td = (TenantData)data.Data;
            if (td.ShowFoucs)
            {
                Vector3 pos = td.Position + data.OffsetPosition;
                if (data.FoucsFo == null)
                {
                    FreeObject fo = m_pool.SpawnOut(data.FoucsAssetId, pos, data.Rotation, true);
                    data.FoucsFo = fo;
                }
                data.FoucsFo.ActiveTransform.position = pos;
                data.IsHide = false;
            }
            else
            {
                DestoryFoucs(data);
            }
        }
        protected override void Remove(CTenantFootView data)
        {
            base.Remove(data);
            DestoryFoucs(data);
        }
        private void DestoryFoucs(CTenantFootView data)
        {
            // IsHide makes this body run once per hide, so later frames with the flag off skip the
            // pool call. It also clears ShowFoucs, which keeps the tenant unfocused after a
            // Remove.
            if (!data.IsHide)
            {
                TenantData td = (TenantData)data.Data;
                td.ShowFoucs = false;
                if (data.FoucsFo != null)
                {
                    m_pool.SpawnIn(data.FoucsFo);
                    data.FoucsFo = null;
                }
                data.IsHide = true;
            }
        }
    }
}
