/*
 * Shows the ad offer for extra rent. The view model's CurAdData fills the title, the description
 * and the play count. A tap on the background or on the close button closes the popup. The play
 * button closes the popup and then calls PlayAd on the view model.
 */
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 看广告加租弹窗
    /// </summary>
    public class AddRentPopupBoxView : UnityGuiView<AddRentPopupBoxViewModel>
    {
        [UIPath("Bg")] public GameObject bg;
        [UIPath("Box/CloseBtn")] public GameObject closeBtn;
        [UIPath("Box/Title")] public Text title;
        [UIPath("Box/Desc")] public Text desc;
        [UIPath("Box/PlayBtn")] public GameObject playBtn;
        [UIPath("Box/PlayBtn/Count")] public Text playBtnCount;

        protected override void Awake()
        {
            base.Awake();

            PointerClickListener.Get(bg).onClick = OnClickClose;
            PointerClickListener.Get(closeBtn).onClick = OnClickClose;
            PointerClickListener.Get(playBtn).onClick = OnClickPlayBtn;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The handler runs each time the view model's CurAdData changes and refills all three
            // texts from the new value.
            Binder.Add<AdData>("CurAdData", OnCurAdDataPropertyValueChanged);
        }

        private void OnCurAdDataPropertyValueChanged(AdData oldValue, AdData newValue)
        {
            title.text = newValue.config.Name;
            desc.text = newValue.config.Dec;
            // Shows the shown count over the config limit, so curShowCount 2 and TimesLimit 5 read
            // "(2/5)".
            playBtnCount.text = string.Format("({0}/{1})", newValue.curShowCount, newValue.config.TimesLimit);
        }

        private void OnClickClose(GameObject go)
        {
            BindingContext.Close();
        }

        private void OnClickPlayBtn(GameObject go)
        {
            BindingContext.Close();
            BindingContext.PlayAd();
        }
    }
}
