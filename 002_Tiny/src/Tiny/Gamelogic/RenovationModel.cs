/*
 * View model for the renovation screen that adds nothing to ViewModelBase; both lifecycle
 * overrides only call the base.
 */
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class RenovationModel : ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }
    }
}
