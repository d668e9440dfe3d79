/*
 * Tutorial chat view that asks the injector to fill its UI references in Awake; the inject
 * callback and the per-frame update add no behaviour of their own.
 */
using System.Collections.Generic;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny
{
    public class GuideChatView : MonoBehaviourBase, InjectInterface
    {
        public GameObject obj { get; set; }

        public void OnInjectComplete(List<System.Object> components)
        {

        }

        private void Awake()
        {
            InjectorFactory.Instance.AutoInjectUi(this);
        }

        protected override void Update()
        {
            base.Update();
        }
    }
}
