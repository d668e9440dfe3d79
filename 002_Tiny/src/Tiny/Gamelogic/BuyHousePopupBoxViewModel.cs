/*
 * Drives the buy-house popup. Each reveal copies MainCityManager.curBuyHouse into CurBuyHouse, and
 * BuyHouse checks the player's coins before asking HouseDataManager to buy that house's room.
 */
using Tiny.UIFrame;
using Tiny.Config;
using Tiny.Utility;


namespace Tiny.Gamelogic
{
    public class BuyHousePopupBoxViewModel : ViewModelBase
    {

        public readonly BindableProperty<House> CurBuyHouse = 
        new BindableProperty<House>();

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OnStartReveal()
        {
            base.OnStartReveal();
            CurBuyHouse.SetValue(MainCityManager.Instance.curBuyHouse);
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        public void Close()
        {
            UIManager.Instance.Open<PopupBoxContext>().Close<BuyHousePopupBoxView>();
        }

        public void BuyHouse()
        {

            // The price comes from index 1 of unlockPriceList, so the list needs at least two
            // entries. For example, 500 coins against a price of 800 closes the popup and opens
            // the money-deficit popup instead.
            long needPrice = MainCityManager.Instance.curBuyHouse.config.unlockPriceList[1];
            if (GameData.Instance.playerInfo.coin < needPrice)
            {
                Close();
                AdManager.Instance.ShowMoneyDeficitPopupBox();
                return;
            }

            Close();
            HouseDataManager.Instance.RequestBuyHouse(MainCityManager.Instance.curBuyHouse.roomId);



        }

    }
}
