/*
 * Keeps one group per component type, holding that type's id and the list of its components.
 * Instance is fetched once from ComponentManager and cached in a static field that exists
 * separately for each C.
 */
using Tiny.FastCollection;

namespace Tiny.SimpleECS
{
    public class ComponentGroup
    {
        
    }
    
    public class ComponentGroup<C> : ComponentGroup where C : ComponentData<C> ,new()
    {
        private static ComponentGroup<C> m_i;

        public static ComponentGroup<C> Instance
        {
            get
            {
                if (m_i == null)
                {
                    m_i = ComponentManager.Instance.GetGroup<C>();
                }
                return m_i;
            }
        }
        
        public int Id { get; private set; }

        public FastList<C> Components { get; private set; } = new FastList<C>(8);

        public ComponentGroup(int id)
        {
            Id = id;
        }

        public void AddComponent(C c)
        {
            c.Holder.LifeState = ComponentLifeStateType.Waiting;
            Components.Add(c);
        }

        /// <summary>
        /// Only marks the holder End; the list entry is not removed.
        /// </summary>
        public void RemoveComponent(C c)
        {
            c.Holder.LifeState = ComponentLifeStateType.End;
        }
    }
}
