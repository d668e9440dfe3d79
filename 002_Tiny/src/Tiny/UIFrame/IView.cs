/*
 * A view of a context: the object it lives on, the context it belongs to, and showing and hiding
 * it. The action passed to Reveal or Hide runs once the view is shown or hidden.
 */
using System;
using UnityEngine;

namespace Tiny.UIFrame
{
    public interface IView
    {
        IContext context { get; set; }

        GameObject obj { get; }

        void Reveal(bool immediate = true, Action action = null);

        void Hide(bool immediate = true, Action action = null);
    }
}
