/*
 * Model paired with TipView; it only forwards initialization and destruction to ViewModelBase.
 */
using Tiny.UIFrame;
using UnityEngine;
using Tiny.Asset;

namespace Tiny.Gamelogic
{
    public class TipModel : ViewModelBase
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
