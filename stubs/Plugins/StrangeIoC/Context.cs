// Stand-in for the parts of StrangeIoC's MVCS framework that Tiny/MVCS builds on: a context with an
// injection binder (type bindings, singletons made on first GetInstance), views, mediators and
// commands as plain bases, and the [Inject] attribute.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.impl;
using UnityEngine;

// Marks a property to be filled by the context, optionally under a name (e.g. a ContextKeys value).
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class Inject : Attribute
{
    public object name;

    public Inject()
    {
    }

    public Inject(object n)
    {
        name = n;
    }
}

namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();
        void RemoveView(object view);
    }

    public enum ContextKeys
    {
        CONTEXT,
        CONTEXT_VIEW,
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinding
    {
        public Type key;
        public Type value;
        public bool isSingleton;
        public object instance;

        public InjectionBinding(Type key)
        {
            this.key = key;
            value = key;
        }

        public InjectionBinding To<T>()
        {
            value = typeof(T);
            return this;
        }

        public InjectionBinding ToSingleton()
        {
            isSingleton = true;
            return this;
        }
    }

    public class InjectionBinder
    {
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinding Bind<T>()
        {
            InjectionBinding b = new InjectionBinding(typeof(T));
            bindings[typeof(T)] = b;
            return b;
        }

        public void Unbind<T>()
        {
            bindings.Remove(typeof(T));
        }

        // A new object of the bound type, or the one singleton; null when T is not bound.
        public T GetInstance<T>()
        {
            InjectionBinding b;
            if (!bindings.TryGetValue(typeof(T), out b))
                return default(T);
            if (!b.isSingleton)
                return (T)Activator.CreateInstance(b.value);
            if (b.instance == null)
                b.instance = Activator.CreateInstance(b.value);
            return (T)b.instance;
        }
    }
}

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }
    }

    public class MVCSContext : IContext
    {
        public MonoBehaviour contextView { get; private set; }
        public InjectionBinder injectionBinder { get; } = new InjectionBinder();

        public MVCSContext(MonoBehaviour view)
        {
            contextView = view;
            addCoreComponents();
        }

        protected virtual void addCoreComponents()
        {
            injectionBinder.Bind<ICommandBinder>().To<CommandBinder>().ToSingleton();
        }

        public virtual IContext Start()
        {
            return this;
        }

        public virtual void RemoveView(object view)
        {
        }
    }
}

namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        public virtual void Execute()
        {
        }
    }

    public class CommandBinder : ICommandBinder
    {
    }

    // The command binder that maps signals (rather than events) to commands.
    public class SignalCommandBinder : CommandBinder
    {
    }
}

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
