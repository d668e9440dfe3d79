/*
 * Names the component type an entity system works on.
 */
using System;

namespace Tiny.SimpleECS
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ComponentAttribute : Attribute
    {
        public ComponentAttribute(Type componentType)
        {
            ComponentType = componentType;
        }

        public Type ComponentType { get; private set; }
    }
}
