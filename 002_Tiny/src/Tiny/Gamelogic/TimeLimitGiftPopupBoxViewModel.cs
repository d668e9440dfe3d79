/*
 * View model for the time-limited gift popup. Each OnStartReveal reloads CurAdData from the ad
 * manager's current popup ad data, which the view observes. PlayAd hides the popup before showing
 * the ad for that data's type id.
 */
using Tiny.UIFrame;
using Tiny.Utility;
using ProtoVO;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class TimeLimitGiftPopupBoxViewModel : ViewModelBase
    {
        public readonly BindableProperty<AdData> CurAdData = new BindableProperty<AdData>();

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OnStartReveal()
        {
            base.OnStartReveal();

            Debug.Log("------------------------- TimeLimitGiftPopupBoxViewModel  OnStartReveal");
            CurAdData.SetValue(MonoSingleton<AdManager>.Instance.curPopupBoxAdData);
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        public void Close()
        {
            // Hides rather than destroys, so the instance stays in the popup context and a later
            // Show reveals the same view again.
            MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Hide<TimeLimitGiftPopupBoxView>();
        }

        public void PlayAd()
        {
            Close();
            MonoSingleton<AdManager>.Instance.ShowAd(MonoSingleton<AdManager>.Instance.curPopupBoxAdData.typeId);
        }
    }
}
