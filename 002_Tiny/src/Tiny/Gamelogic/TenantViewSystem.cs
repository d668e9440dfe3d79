/*
 * Creates a tenant's visible model and keeps it in step with TenantData. Start spawns the asset
 * from the pool, caches its GameObject and Transform, finds the hand and pelvis bones, names the
 * object after the tenant id and attaches a NavMeshAgent. Update copies the data's position and
 * rotation onto the model. Remove destroys the agent, returns the model to the pool and hides the
 * mosaic.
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
    /// 租客资源系统
    /// </summary>
    [Component(typeof(CTenantView))]
    public class TenantViewSystem : ComponentSystem<CTenantView>
    {
        Pool m_pool;
        public override void Init()
        {
            m_pool = PoolManager.Create();
        }
        protected override void Start(CTenantView data)
        {
            base.Start(data);
            TenantData td = (TenantData)data.Data;

            // 创建View资源
            FreeObject fo = m_pool.SpawnOut(data.AssetId, data.Position, data.Rotation, true);
            data.Fo = fo;
            data.ViewGameObject = fo.ActiveObject;
            data.ViewTransform = fo.ActiveTransform;
            // FoodPoint is the right-hand bone that other tenant systems hang pears and phones on;
            // Transform.Find returns null if the rig lacks this exact path.
            data.FoodPoint = data.ViewTransform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Dummy001");
            data.MosaicPoint = data.ViewTransform.Find("Bip001/Bip001 Pelvis");
            td.MosaicGameObject = data.MosaicPoint;
            data.ViewGameObject.name = td.Id.ToString();

            Debug.Log("TenantViewSystem.Start viewPos " + data.Position.ToString());

            // 获取或创建NavMeshAngent
            NavMeshAgent nav = data.ViewGameObject.GetComponent<NavMeshAgent>();
            if (nav == null)
            {
                nav = data.ViewGameObject.AddComponent<NavMeshAgent>();
            }

            data.NavAgent = nav;
            // The radius is set almost to zero; TenantWanderSystem passes this agent to
            // GetNavRandomPosition to build its paths.
            data.NavAgent.radius = 0.0001f;

            EcsManager.Instance.VisualComponent(data.ViewGameObject, data.Entity);
        }
        protected override void Update(CTenantView data, float deltaTime)
        {
            TenantData td = (TenantData)data.Data;
            if (data.Position != td.Position)
            {
                data.Position = td.Position;
            }
            if (data.Rotation != td.Rotation)
            {
                data.Rotation = td.Rotation;
            }
            // The Transform is written only when the value differs, so a tenant that isn't moving
            // causes no Transform writes.
            if (data.ViewTransform.position != data.Position)
            {
                data.ViewTransform.position = data.Position;
            }
            if (data.ViewTransform.rotation != data.Rotation)
            {
                data.ViewTransform.rotation = data.Rotation;
            }
        }
        protected override void Remove(CTenantView data)
        {
            base.Remove(data);
            UnityEngine.Object.Destroy(data.NavAgent);
            if (data.Fo != null)
            {
                m_pool.SpawnIn(data.Fo);
            }
            TenantMosaic.HideMosaic(data.Data);
        }
    }
}
