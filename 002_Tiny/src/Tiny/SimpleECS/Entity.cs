/*
 * An entity is a slot array with one ComponentHolder per component id from ComponentManager. Has
 * and Get read the slot at ComponentGroup<C>.Instance.Id. Adding goes through the private
 * AddComponent, which either creates a component or applies the existing one's Overlap rule, and
 * removal only calls Delete on the component. Remove clears every component and returns the entity
 * to EcsManager.
 */
using Tiny.FastCollection;
using Tiny.FastRW;
using UnityEngine;

namespace Tiny.SimpleECS
{
    public class Entity : FastRWData
    {
        private ComponentHolder[] m_comLookuup;

        public ComponentHolder[] Components => m_comLookuup;
        public void Init()
        {
            // The first Init sizes the array by ComponentCount; a reused entity keeps its array
            // and only has its slots cleared.
            if (m_comLookuup == null) 
            {
                //创建一个ComponentHolder数组
                m_comLookuup = new ComponentHolder[ComponentManager.Instance.ComponentCount];
            }
            else
            {
                //长度不变，置为null
                int size = m_comLookuup.Length;
                for (int i = 0; i < size; i++)
                {
                    m_comLookuup[i] = null;
                }
            }
        }

        /// <summary>
        /// An index outside 0 to ComponentCount-1 throws.
        /// </summary>
        public ComponentHolder this[int key] { get { return m_comLookuup[key]; } set { m_comLookuup[key] = value; } }

        public bool Has(int id) => m_comLookuup[id] != null;

        public bool Has<C>() where C : ComponentData<C>, new() => m_comLookuup[ComponentGroup<C>.Instance.Id] != null;

        public C Get<C>() where C : ComponentData<C>, new()
        {
            ComponentHolder ch = m_comLookuup[ComponentGroup<C>.Instance.Id];
            // Null when the slot is empty.
            if (ch == null) return default(C);
            else return (C)ch.Component;
        }

        private ComponentBase AddComponent<C>(ComponentBase comb, IRuningData data) where C : ComponentData<C>, new()
        {
            ComponentHolder ch;
            // A null comb means build a new C; otherwise comb is a template, cloned per add and
            // located by its own Id.
            if (comb == null)
            {
                ch = m_comLookuup[ComponentGroup<C>.Instance.Id];
                if (ch == null)
                {
                    C com = new C(); //新Component
                    com.Init(this, data);//初始化
                    com.Add();

                    return com;
                }
            }
            else
            {
                ch = m_comLookuup[comb.Id];
                if (ch == null)
                {
                    ComponentBase com = comb.Clone();
                    com.Init(this, data);
                    com.Add();

                    return com;
                }
            }

            // The slot is taken, so the existing component's Overlap decides: None returns it
            // unchanged, Repeat adds a second instance through InitRepeat, Overrid and
            // Accumulation reinitialize the existing one through InitOverrid or InitAccumulation,
            // and any other value returns it untouched.
            ComponentBase re = ch.Component;

            if (re.Overlap == ComponentOverlap.None) //不能叠加
            {
                return re;
            }
            else if (re.Overlap == ComponentOverlap.Repeat) //可以重复
            {
                if (comb == null)
                {
                    re = new C();
                    re.InitRepeat(this, data);
                    re.Add();
                    return re;
                }
                else
                {
                    ComponentBase com = comb.Clone();
                    com.InitRepeat(this, data);
                    com.Add();
                    return com;
                }
            }
            else if (re.Overlap == ComponentOverlap.Overrid) //覆盖
            {
                re.InitOverrid(this, data);
            }
            else if (re.Overlap == ComponentOverlap.Accumulation) //累加
            {
                re.InitAccumulation(this, data);
            }

            return re;
        }

        /// <summary>
        /// 给Entity添加组件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ComponentBase AddComponent(ComponentBase c, IRuningData data)
        {
            ComponentBase ret = null;
            if (c != null)
            {
                // EntityCom only fills the type argument; with a non-null template every path uses
                // c or its Clone, never new EntityCom.
                ret = AddComponent<EntityCom>(c, data);
            }
            // Null when c is null.
            return ret;
        }

        public C AddComponent<C>(IRuningData data) where C : ComponentData<C>, new() => AddComponent<C>(null, data) as C;

        public void RemoveComponent<C>() where C : ComponentData<C>, new()
        {
            var c = Get<C>();
            if (c != null) { c.Delete(); }
        }

        public void RemoveComponent(ComponentBase c) => c.Delete();

        /// <summary>
        /// Calls Delete on each held component; this method does not clear the slots itself.
        /// </summary>
        public void ClearComponent()
        {
            int size = m_comLookuup.Length;
            for (int i = 0; i < size; i++)
            {
                ComponentHolder ch = m_comLookuup[i];
                if (ch != null)
                {
                    RemoveComponent(ch.Component);
                }
            }
        }

        public void Remove()
        {
            ClearComponent();
            EcsManager.Instance.RemoveEntity(this);
        }

        /// <summary>
        /// After this, Init allocates a new array.
        /// </summary>
        public void Dispose()
        {
            m_comLookuup = null;
        }
    }
}
