/*
 * Empty view model for the splash view; both overrides only call the base implementation.
 */
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    public class NewSplashModel : ViewModelBase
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
