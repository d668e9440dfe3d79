/*
 * Declares the context that loads the HelperView resource as its view on the bottom UI layer, and
 * exposes its own GameObject and Transform through IContext.
 */
using UnityEngine;
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    public class HelperContext : ContextBase<HelperContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "HelperView"; }
        }

        protected override System.Type viewType
        {
            get { return typeof(HelperView); }
        }

        protected override UILayer canvasLayer
        {
            get { return UILayer.UIBottom; }
        }

        protected override void Awake()
        {
            base.Awake();
            // Moving to first sibling makes it render before, and so underneath, the other
            // children of its parent.
            transform.SetAsFirstSibling();
        }

        GameObject IContext.gameObject
        {
            get { return this.gameObject; }
        }

        Transform IContext.transform
        {
            get { return this.transform; }
        }


    }
}
