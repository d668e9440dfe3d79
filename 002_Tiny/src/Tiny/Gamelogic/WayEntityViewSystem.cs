/*
 * Spawns a toy figure's model from the pool on Start, caches its GameObject and Transform, and
 * links the object to its entity through EcsManager. Update mirrors the WayEntityData position and
 * rotation onto the Transform, and Remove returns the model to the pool. WayEntityClipSystem reads
 * Fo from this component to find the Animator.
 */
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 无人柜玩具人物资源系统
    /// </summary>
    [Component(typeof(CWayEntityView))]
    public class WayEntityViewSystem : ComponentSystem<CWayEntityView>
    {
        Pool m_pool;
        public override void Init()
        {
            m_pool = PoolManager.Create();
        }
        protected override void Start(CWayEntityView data)
        {
            base.Start(data);

            // 创建View资源
            FreeObject fo = m_pool.SpawnOut(data.AssetId, data.Position, data.Rotation, true);
            data.Fo = fo;
            data.ViewGameObject = fo.ActiveObject;
            data.ViewTransform = fo.ActiveTransform;
           
            EcsManager.Instance.VisualComponent(data.ViewGameObject, data.Entity);
        }
        protected override void Update(CWayEntityView data, float deltaTime)
        {
            WayEntityData wd = (WayEntityData)data.Data;
            // The Transform is written only when the data changed, judged against the copy cached
            // on the component.
            if (data.Position != wd.Position)
            {
                data.Position = wd.Position;
                data.ViewTransform.position = data.Position;
            }
            if (data.Rotation != wd.Rotation)
            {
                data.Rotation = wd.Rotation;
                data.ViewTransform.rotation = data.Rotation;
            }
        }
        protected override void Remove(CWayEntityView data)
        {
            base.Remove(data);
            if (data.Fo != null)
            {
                m_pool.SpawnIn(data.Fo);
            }
        }
    }
}
