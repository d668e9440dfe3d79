/*
 * Owns all entities and systems. Instance lazily creates the manager plus two persistent
 * GameObjects carrying EcsComponentVisual and EcsSystemVisual. Init must then run to create the
 * entity store and system list before CreateEntity, AddSystem or UpdateSystem. Each UpdateSystem
 * call advances FrameIndex and runs every enabled system in the order it was added. Dispose
 * destroys the GameObjects and drops the singleton, so the next Instance starts over and needs
 * Init again.
 */
using Tiny.FastCollection;
using Tiny.FastRW;
using UnityEngine;

namespace Tiny.SimpleECS
{
    public class EcsComponentVisual : MonoBehaviour
    {
        /// <summary>
        /// Evaluated when Instance adds this component; m_i is already assigned by then, so this
        /// gets the new manager instead of creating another.
        /// </summary>
        public EcsManager Em = EcsManager.Instance;
        public bool Show = false;
        public Entity Entity;
    }
    public class EcsManager
    {
        private static EcsManager m_i;
        private static GameObject m_visualComGo;
        private static GameObject m_visualSysGo;
        /// <summary>
        /// 给Entity管理数据。原来名字叫Entitys里面存储的是Entity, 通过FastRW可以创建移除Entity
        /// 同时为Entity缓存一些Entity
        /// </summary>
        private FastRW<Entity> m_frw; 
        //EntityComponent 用来给Entity添加计算方式
        private FastList<EntitySystem> m_es; //给Entity添加受影响方式，和修改数据方式
        /// <summary>
        /// Incremented before the systems run, so during the first update it reads 1.
        /// </summary>
        public int FrameIndex; //当前更新的帧数

        public static EcsManager Instance
        {
            get
            {
                if (m_i == null)
                {
                    m_i = new EcsManager();
                    m_visualComGo = new GameObject("EcsComponentVisual");
                    m_visualComGo.transform.position = Vector3.zero;
                    m_visualComGo.transform.localRotation = Quaternion.identity;
                    m_visualComGo.AddComponent<EcsComponentVisual>();
                    GameObject.DontDestroyOnLoad(m_visualComGo);
                    m_visualSysGo = new GameObject("EcsSystemVisual");
                    m_visualSysGo.transform.position = Vector3.zero;
                    m_visualSysGo.transform.localRotation = Quaternion.identity;
                    m_visualSysGo.AddComponent<EcsSystemVisual>().Show = true;
                    GameObject.DontDestroyOnLoad(m_visualSysGo);
                }

                return m_i;
            }
        }

        public int EntityCount => m_frw.Count;
        public FastList<Entity> Entitys => m_frw.DataList;

        public int SystemCount => m_es.Count;
        public FastList<EntitySystem> Systems => m_es;

        /// <summary>
        /// Calling it again replaces both containers, dropping every existing entity and system
        /// from the manager.
        /// </summary>
        public void Init(int initCahceCount)
        {
            m_frw = new FastRW<Entity>(initCahceCount);
            m_es = new FastList<EntitySystem>();
        }

        public void Dispose()
        {
            GameObject.Destroy(m_visualComGo);
            GameObject.Destroy(m_visualSysGo);
            m_frw.Clear();
            m_frw = null;
            m_es.Clear();
            m_es = null;
            m_i = null;
        }

        public void UpdateSystem(float deltaTime)
        {
            FrameIndex++;
            int size = m_es.Count;
            // Only the first Count entries of InnerArray are read.
            EntitySystem[] stackArray = m_es.InnerArray;
            for (int i = 0; i < size; i++)
            {
                EntitySystem es = stackArray[i];
                if (es.Enable) es.UpdateComonent(deltaTime);
            }
        }

        /// <summary>
        /// 给EntityManager添加一个子系统EntitySystem，不能重复添加
        /// </summary>
        public void AddSystem<S>() where S : EntitySystem, new()
        {
            // Init runs before the system joins the list, so no UpdateComonent call precedes it.
            S es = new S();
            es.Init();
            //一个System对应一个EntityData 根据type获得typeId，也可以直接管理属性
            m_es.Add(es);
        }

        public void RemoveSystem<S>() where S : EntitySystem, new()
        {
            int size = m_es.Count;
            EntitySystem[] stackArray = m_es.InnerArray;
            //倒序移除高效
            for (int i = size - 1; i >= 0; i--)
            {
                EntitySystem c = stackArray[i];
                // Exact type match: a subclass of S is never removed, and each call removes only
                // the most recently added S.
                if (typeof(S) == c.GetType())
                {
                    m_es.RemoveAt(i);
                    break;
                }
            }
        }


        public S GetSystem<S>() where S : EntitySystem, new()
        {
            int size = m_es.Count;
            EntitySystem[] stackArray = m_es.InnerArray;
            // Searches from the end, so with duplicates the most recently added S is returned;
            // null when none matches.
            for (int i = size - 1; i >= 0; i--)
            {
                EntitySystem c = stackArray[i];
                if (typeof(S) == c.GetType())
                {
                    return (S)c;
                }
            }

            return default(S);
        }

        public void ClearSystem()
        {
            m_es.Clear();
        }
        public Entity CreateEntity()
        {
            // FastRW may hand back a previously removed Entity; Init clears its slots so no
            // components carry over.
            Entity ey = m_frw.CreateData();
            ey.Init();

            return ey;
        }

        public void RemoveEntity(Entity ey)
        {
            // Only returns the entity to the store; Entity.Remove clears its components first and
            // then calls this.
            m_frw.RemoveData(ey);
        }

        public void VisualComponent(GameObject comObject, Entity et)
        {

        }

        public void UnVisualComponent(GameObject comObject)
        {
        }
    }
}
