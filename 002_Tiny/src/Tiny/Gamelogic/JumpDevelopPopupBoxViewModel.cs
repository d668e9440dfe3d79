/*
 * View model for the module jump popup. Close destroys JumpDevelopPopupBoxView through the popup
 * context, and Jump does nothing beyond that close; the view itself opens the target context.
 */
using Tiny.UIFrame;
using Tiny.Utility;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class JumpDevelopPopupBoxViewModel : ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OnStartReveal()
        {
            base.OnStartReveal();
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        public void Close()
        {
            MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Close<JumpDevelopPopupBoxView>();
        }

        public void Jump()
        {
            Close();
        }
    }
}
