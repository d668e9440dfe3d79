/*
 * Drives the lifecycle of every component in ComponentGroup<C> through five passes over the
 * group's list, with Start, Update and Remove hooks for subclasses.
 */
using Tiny.FastCollection;
using UnityEngine;

namespace Tiny.SimpleECS
{
    /// <summary>
    /// C为EntityComponent
    /// </summary>
    /// <typeparam name="C"></typeparam>
    public class ComponentSystem<C> : EntitySystem where C :ComponentData<C>, new()
    {
        //每一个ComponentSystem 管理一组 Component
        public ComponentGroup<C> m_ins = ComponentGroup<C>.Instance; 

        /// <summary>
        /// Uses the count read at the start, so entries past it wait until the next call. A
        /// component found Waiting becomes Start in pass one, gets Start and moves to Update in
        /// pass two, and is updated in pass three, all in the same call. Components in End get
        /// Remove in pass four and leave the list in pass five; disabled holders are skipped by
        /// every pass, removal included.
        /// </summary>
        public override void UpdateComonent(float deltaTime)
        {
            int size = m_ins.Components.Count;
            FastList<C> stackArray = m_ins.Components;
            //在ComponentSystem中Component变化不是立即的
            for (int i = 0; i < size; i++)
            {
                C com = stackArray[i];
                if (com.Holder.Enable && com.Holder.LifeState == ComponentLifeStateType.Waiting)
                {
                    com.Holder.LifeState = ComponentLifeStateType.Start;
                }
            }

            for (int i = 0; i < size; i++)
            {
                C com = stackArray[i];
                if (com.Holder.Enable && com.Holder.LifeState == ComponentLifeStateType.Start)
                {
                    com.Holder.LifeState = ComponentLifeStateType.Update;
                    Start(com);
                }
            }

            for (int i = 0; i < size; i++)
            {
                C com = stackArray[i];
                if (com.Holder.Enable && com.Holder.LifeState == ComponentLifeStateType.Update)
                {
                    Update(com, deltaTime);
                }
            }

            //EndState放这里调用
            for (int i = 0; i < size; i++)
            {
                C com = stackArray[i];
                if (com.Holder.Enable && com.Holder.LifeState == ComponentLifeStateType.End)
                {
                    Remove(com);
                }
            }

            //倒序删除，效率高一些
            for (int i = size - 1; i >= 0; i--)
            {
                C com = stackArray[i];
                if (com.Holder.Enable && com.Holder.LifeState == ComponentLifeStateType.End)
                {
                    // Walking backwards keeps the indices of entries not yet visited valid after
                    // each RemoveAt.
                    stackArray.RemoveAt(i);

                    //移除对应容器和组件
                    com.Holder.Component = null;
                    // Clearing the entity slot makes Entity.Has and Get report the component gone
                    // and lets AddComponent create a fresh one.
                    com.Entity[com.Id] = null;
                }
            }
        }

        public override void Init()
        {
        }

        /// <summary>
        /// Called once per component, in the call where it leaves Start.
        /// </summary>
        protected virtual void Start(C data)
        {
        }

        protected virtual void Remove(C data)
        {
        }

        protected virtual void Update(C data, float deltaTime)
        {
        }
    }
}
