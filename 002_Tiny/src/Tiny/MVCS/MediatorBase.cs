/*
 * Mediator base that receives the owning context through injection and keeps the default register
 * and remove behavior.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;

namespace Tiny.MVCS
{
    public class MediatorBase : Mediator
    {
        [Inject(ContextKeys.CONTEXT)]
        public IContext Context { get; set; }
        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }
    }
}
