/*
 * Exposes the current popup ad as a bindable property for the add-rent popup. Each reveal copies
 * AdManager.curPopupBoxAdData into CurAdData so bound views refresh. Close hides the view rather
 * than closing it, and PlayAd shows the ad without closing anything.
 */
using Tiny.UIFrame;
using Tiny.Config;
using Tiny.Utility;


namespace Tiny.Gamelogic
{
    public class AddRentPopupBoxViewModel : ViewModelBase
    {

        public readonly BindableProperty<AdData> CurAdData = 
        new BindableProperty<AdData>();

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OnStartReveal()
        {
            base.OnStartReveal();
            CurAdData.SetValue(AdManager.Instance.curPopupBoxAdData);
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        public void Close()
        {
            UIManager.Instance.Open<PopupBoxContext>().Hide<AddRentPopupBoxView>();
        }

        public void PlayAd()
        {
            AdManager.Instance.ShowAd(AdManager.Instance.curPopupBoxAdData.typeId);
        }

    }
}
