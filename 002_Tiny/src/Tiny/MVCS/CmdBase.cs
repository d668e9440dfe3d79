/*
 * Command base whose injected ContextView holds the context's root GameObject; Execute does
 * nothing.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace Tiny.MVCS
{
    public class CmdBase : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }
        public override void Execute()
        {
        }
    }
}
