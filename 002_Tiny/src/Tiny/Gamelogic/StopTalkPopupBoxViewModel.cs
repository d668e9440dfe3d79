/*
 * Popup view model whose lifecycle overrides only call the base class, and whose Close dismisses
 * StopTalkPopupBoxView through the UIManager singleton.
 */
using Tiny.UIFrame;
using Tiny.Utility;
using ProtoVO;

namespace Tiny.Gamelogic
{
    public class StopTalkPopupBoxViewModel : ViewModelBase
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
            // Close is called on the PopupBoxContext that Open returns, targeting
            // StopTalkPopupBoxView.
            MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Close<StopTalkPopupBoxView>();
        }
    }
}
