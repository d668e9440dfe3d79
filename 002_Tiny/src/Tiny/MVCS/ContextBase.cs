/*
 * Extends the strange MVCS context so that commands bind to signals, and fires the ContextStart
 * and ContextEnd signals around its lifecycle.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace Tiny.MVCS
{
    public class ContextBase : MVCSContext
    {
        public Signal ContextStart = new Signal();
        public Signal ContextEnd = new Signal();
        public ContextBase(MonoBehaviour view) : base(view)
        {
        }

        public override IContext Start()
        {
            base.Start();
            // Dispatched after base.Start, so listeners see a context that has already started.
            ContextStart.Dispatch();
            return this;
        }

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            // The default command binder is unbound first and then replaced by a singleton
            // SignalCommandBinder.
            injectionBinder.Unbind<strange.extensions.command.api.ICommandBinder>();
            injectionBinder.Bind<strange.extensions.command.api.ICommandBinder>().To<strange.extensions.command.impl.SignalCommandBinder>().ToSingleton();
        }

        public override void RemoveView(object view)
        {
            base.RemoveView(view);
            // Fires after each RemoveView call, once the base removal has run.
            ContextEnd.Dispatch();
        }
    }
}
