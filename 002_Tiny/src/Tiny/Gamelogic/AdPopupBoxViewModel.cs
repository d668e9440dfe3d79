/*
 * Backs the ad popup and holds no bound data. Close gets the PopupBoxContext through
 * UIManager.Open and closes AdPopupBoxView inside it.
 */
using Tiny.UIFrame;
using Tiny.Config;
using Tiny.Utility;


namespace Tiny.Gamelogic
{
    public class AdPopupBoxViewModel: ViewModelBase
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
            UIManager.Instance.Open<PopupBoxContext>().Close<AdPopupBoxView>();
        }
    }
}
