/*
 * Supplies ContextBase with the business screen's settings: the "BusinessUI" resource key,
 * BusinessView as view type and the middle UI layer; loadFromBundle is left to the base.
 */
using System;
using Tiny;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class BusinessContext : ContextBase<BusinessContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "BusinessUI"; }
        }

        protected override Type viewType
        {
            get { return typeof(BusinessView); }
        }

        protected override UILayer canvasLayer
        {
            get { return UILayer.UIMiddle; }
        }

        /// <summary>
        /// Awake and OnDestroy only call the base, so all lifecycle work stays in ContextBase.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        GameObject IContext.gameObject
        {
            get { return base.gameObject; }
        }

        Transform IContext.transform
        {
            get { return base.transform; }
        }
    }
}
