/*
 * Gives every concrete component type an integer id and keeps one lazily created ComponentGroup
 * per id. The constructor scans the loaded assemblies once, so ComponentCount and the ids stay
 * fixed for the singleton's life. Entity.Init sizes its slot array with ComponentCount, and
 * GetGroup stores each group at its id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Tiny.FastCollection;

namespace Tiny.SimpleECS
{
    //用来管理ComponentGroup
    public class ComponentManager
    {
        //Component类型ComponentGroup映射
        private ComponentGroup[] m_componentGroup;
        private Dictionary<Type, int> m_componentTypeLookup;

        private static ComponentManager m_i;
        public static ComponentManager Instance
        {
            get
            {
                if (m_i == null)
                {
                    m_i = new ComponentManager();
                }
                return m_i;
            }
        }

        public int ComponentCount { get; private set; }

        private ComponentManager()
        {
            //创建时遍历获取所有ComponentData
            m_componentTypeLookup = new Dictionary<Type, int>();
            // Only assemblies loaded when Instance is first read are scanned; types in assemblies
            // loaded later get no id.
            Assembly[] allAssemblys = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly item in allAssemblys)
            {
                Type[] allTypes = item.GetTypes();

                foreach (var type in allTypes)
                {
                    // Ids follow discovery order: the first concrete ComponentBase subclass found
                    // gets 0, the next 1, and so on; ComponentBase itself is excluded by
                    // IsSubclassOf.
                    if (type.IsSubclassOf(typeof(ComponentBase)) && !type.IsAbstract) //获取Component类型
                    {
                        //不能在这里创建Group，因为过早获取Instance，会导致Instance中获取ComponentManager.Instance.ComponentCount不可靠
                        m_componentTypeLookup.Add(type, m_componentTypeLookup.Count); 
                    }
                }
            }

            ComponentCount = m_componentTypeLookup.Count;
            m_componentGroup = new ComponentGroup[ComponentCount];
        }

        public int GetComponentId(Type t)
        {
            if (m_componentTypeLookup.TryGetValue(t, out int value)) return value;

            // -1 marks a type not found by the scan.
            return -1;
        }

        public ComponentGroup<C> GetGroup<C>() where C : ComponentData<C>, new()
        {
            Type t = typeof(C); //获取到类型
            // Unlike GetComponentId, an unknown type throws KeyNotFoundException here.
            int index = m_componentTypeLookup[t]; //获取ComponentId
            ComponentGroup group = m_componentGroup[index];
            if (group == null) //不存在相应的ComponentGroup，创建并加入出来
            {
                group = new ComponentGroup<C>(index);

                m_componentGroup[index] = group; //根据ComponentId存储对应的ComponentGroup
            }

            return group as ComponentGroup<C>;
        }

        /// <summary>
        /// Nulling m_i makes the next Instance rescan; entities sized against the old count keep
        /// their old arrays.
        /// </summary>
        public void Dispose()
        {
            m_componentGroup = null;
            m_componentTypeLookup.Clear();
            ComponentCount = 0;
            m_i = null;
        }
    }
}
