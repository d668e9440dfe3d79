/*
 * View model that only passes initialization and destruction on to ViewModelBase and adds no
 * state.
 */
using DG.Tweening;
using Tiny;
using Tiny.UIFrame;
using Tiny.Utility;

namespace Tiny.Gamelogic
{
    public class AssetLoadingModel : ViewModelBase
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
