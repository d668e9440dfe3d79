/*
 * Shows the size and price of the view model's CurBuyHouse. A tap on the background or on the
 * close button closes the popup. The buy button calls BuyHouse on the view model.
 */
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Utility;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 购买房子弹框：显示房子价格与大小，购买或关闭
    /// </summary>
    public class BuyHousePopupBoxView : UnityGuiView<BuyHousePopupBoxViewModel>
    {
        [UIPath("Bg")] public GameObject bg;
        [UIPath("Box/CloseBtn")] public GameObject closeBtn;
        [UIPath("Box/Size")] public Text size;
        [UIPath("Box/BuyBtn")] public GameObject buyBtn;
        [UIPath("Box/BuyBtn/Price")] public Text price;

        protected override void Awake()
        {
            base.Awake();

            PointerClickListener.Get(bg).onClick = OnClickCloseBtn;
            PointerClickListener.Get(closeBtn).onClick = OnClickCloseBtn;
            PointerClickListener.Get(buyBtn).onClick = OnClickBuyBtn;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            Binder.Add("CurBuyHouse", new BindableProperty<House>.ValueChangedHandler(OnCurBuyHousePropertyValueChanged));
        }

        private void OnCurBuyHousePropertyValueChanged(House oldValue, House newValue)
        {
            // A null house leaves both texts as they were.
            if (newValue == null)
            {
                return;
            }
            size.text = newValue.config.Size;
            // The price is the entry at index 1 of unlockPriceList, so the list needs at least two
            // entries or this throws.
            price.text = newValue.config.unlockPriceList[1].ToString();
        }

        private void OnClickCloseBtn(GameObject go)
        {
            BindingContext.Close();
        }

        private void OnClickBuyBtn(GameObject go)
        {
            // Unlike the close handlers, this one does not close the popup itself.
            BindingContext.BuyHouse();
        }
    }
}
