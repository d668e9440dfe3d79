/*
 * Defines the component contract for the simple ECS. A component carries its group id, owning
 * entity, runtime data and overlap setting. ComponentData<C> implements the shared lifecycle with
 * a per-type ComponentGroup and a ComponentHolder. Init binds the component and stores its holder
 * in the entity slot for the group id. Add enlists the component in its group and enables it, and
 * Delete only marks the holder as ended.
 */
namespace Tiny.SimpleECS
{
    public abstract class ComponentBase
    {
        public int Id;
        public Entity Entity;
        public IRuningData Data;
        public ComponentOverlap Overlap;
        
        public abstract void Init(Entity entity, IRuningData data);
        
        public abstract void InitRepeat(Entity entity, IRuningData data);
        
        public abstract void InitOverrid(Entity entity, IRuningData data);
        
        public abstract void InitAccumulation(Entity entity, IRuningData data);
        
        public abstract ComponentBase Clone();
        
        public abstract void Enable();
        
        public abstract void Disable();

        public abstract void Add();
        public abstract void Delete();
    }

    /// <summary>
    /// C is the concrete component class itself, so ComponentGroup&lt;C&gt; resolves one group,
    /// with one id, per component class.
    /// </summary>
    public abstract class ComponentData<C> : ComponentBase where C : ComponentData<C> ,new()
    {
        /// <summary>
        /// The entity slot stores this holder, which carries the component's enable flag and life
        /// state.
        /// </summary>
        private ComponentHolder m_holder = new ComponentHolder();
        
        public ComponentHolder Holder => m_holder;

        public override ComponentBase Clone()
        {
            // MemberwiseClone copies the holder reference as well, so the clone gets a fresh
            // holder instead of sharing enable and life state with the original.
            var clone = (ComponentData<C>)base.MemberwiseClone();
            clone.m_holder = new ComponentHolder();
            return clone;
        }

        public override void Init(Entity entity,IRuningData data)
        {
            Id = ComponentGroup<C>.Instance.Id;
            Entity = entity;
            Data = data;
            m_holder.Component = this;
            Entity[Id] = m_holder;
        }

        /// <summary>
        /// Binds the component like Init but does not write the holder into the entity, so the
        /// entity's slot for this id keeps the holder it already has.
        /// </summary>
        public override void InitRepeat(Entity entity, IRuningData data)
        {
            Id = ComponentGroup<C>.Instance.Id;
            Entity = entity;
            Data = data;
            m_holder.Component = this;
        }

        public override void InitOverrid(Entity entity, IRuningData data)
        {
        }

        public override void InitAccumulation(Entity entity, IRuningData data)
        {
        }

        public override void Enable()
        {
            m_holder.Enable = true;
        }

        public override void Disable()
        {
            m_holder.Enable = false;
        }

        /// <summary>
        /// Sets Waiting, appends the component to the group's list (which sets Waiting again), then
        /// enables it.
        /// </summary>
        public override void Add()
        {
            m_holder.LifeState = ComponentLifeStateType.Waiting;
            ComponentGroup<C>.Instance.AddComponent(this as C);
            this.Enable();
        }
        
        /// <summary>
        /// Only marks the holder End; the component stays in the group's Components list.
        /// </summary>
        public override void Delete()
        {
            m_holder.LifeState = ComponentLifeStateType.End;
        }
    }
}
