/*
 * Base for context views that lets callers hide, show or destroy the GameObject the view sits on.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace Tiny.MVCS
{
    public abstract class ContextViewRoot : ContextView
    {
        public void Disable()
        {
            gameObject.SetActive(false);
        }

        public void Enable()
        {
            gameObject.SetActive(true);
        }

        public void Destroy()
        {
            Object.Destroy(gameObject);
        }
    }
}
