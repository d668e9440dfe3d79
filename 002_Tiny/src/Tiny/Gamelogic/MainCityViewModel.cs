/*
 * View model behind the main-city UI, exposing bindable values for level, experience progress,
 * gold, tenant and house counts, and the house currently offered for purchase. OnInitialize seeds
 * every value from GameData and the data managers, then SignalManager listeners keep them current;
 * OnDestory removes the same listeners. MainCityView binds CurBuyHouse, and its buttons call
 * AddGold and BuyHouse here.
 */
using Tiny.Utility;
using UnityEngine;
using System;
using Tiny.UIFrame;
using Tiny.Config;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace Tiny.Gamelogic
{
    public class MainCityViewModel : ViewModelBase
    {
        public readonly BindableProperty<int> Level = new BindableProperty<int>();

        public readonly BindableProperty<MainCityExpModel> Exp = new BindableProperty<MainCityExpModel>();

        public readonly BindableProperty<long> Gold = new BindableProperty<long>();

        public readonly BindableProperty<int> TenantCount = new BindableProperty<int>();


        public readonly BindableProperty<int> HouseCount = new BindableProperty<int>();
        /// <summary>
        /// Null when no house is offered; the view hides the buy-house tip in that case.
        /// </summary>
        public readonly BindableProperty<House> CurBuyHouse = new BindableProperty<House>();

        /// <summary>
        /// Listeners are added before the initial values are set, so a signal arriving between the
        /// two still updates the properties.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            Singleton<SignalManager>.Instance.playerPropertyUpdate.AddListener(OnPlayerPropertyUpdate);
            Singleton<SignalManager>.Instance.houseListUpdate.AddListener(OnHouseListUpdate);
            Singleton<SignalManager>.Instance.ShowHouseMoney.AddListener(OnShowHouseMoney);
            Singleton<SignalManager>.Instance.ShowDoubleRentMoney.AddListener(OnShowDoubleRentMoney);
            Singleton<SignalManager>.Instance.MyHouseCount.AddListener(OnMyHouseCount);
            Singleton<SignalManager>.Instance.MyTenantCount.AddListener(OnMyTenantCount);

            Level.SetValue(Singleton<GameData>.Instance.playerInfo.level);
            Exp.SetValue(GetMainCityExpModel());
            Gold.SetValue(Singleton<GameData>.Instance.playerInfo.coin);
            TenantCount.SetValue(Singleton<TenantDataManager>.Instance.MyTenants.Count);
            HouseCount.SetValue(Singleton<HouseDataManager>.Instance.MyHouses.Count);
            CurBuyHouse.SetValue(MonoSingleton<MainCityManager>.Instance.curBuyHouse);
        }

        public override void OnDestory()
        {
            base.OnDestory();
            Singleton<SignalManager>.Instance.playerPropertyUpdate.RemoveListener(OnPlayerPropertyUpdate);
            Singleton<SignalManager>.Instance.houseListUpdate.RemoveListener(OnHouseListUpdate);
            Singleton<SignalManager>.Instance.ShowHouseMoney.RemoveListener(OnShowHouseMoney);
            Singleton<SignalManager>.Instance.ShowDoubleRentMoney.RemoveListener(OnShowDoubleRentMoney);
            Singleton<SignalManager>.Instance.MyHouseCount.RemoveListener(OnMyHouseCount);
            Singleton<SignalManager>.Instance.MyTenantCount.RemoveListener(OnMyTenantCount);
        }

        /// <summary>
        /// Matches the exact property names "level", "coin" and "exp"; any other name changes
        /// nothing.
        /// </summary>
        private void OnPlayerPropertyUpdate(string name)
        {
            if (name == "level")
            {
                Level.Value = Singleton<GameData>.Instance.playerInfo.level;
            }

            if (name == "coin")
            {
                Gold.Value = Singleton<GameData>.Instance.playerInfo.coin;
            }

            if (name == "exp")
            {
                Exp.Value = GetMainCityExpModel();
            }
        }

        /// <summary>
        /// Refreshes both the offered house and the house count, so buying a house moves the tip to
        /// the next offer.
        /// </summary>
        private void OnHouseListUpdate()
        {
            CurBuyHouse.Value = MonoSingleton<MainCityManager>.Instance.curBuyHouse;
            HouseCount.Value = Singleton<HouseDataManager>.Instance.MyHouses.Count;
        }

        private void OnShowHouseMoney(int houseId)
        { }

        private void OnShowDoubleRentMoney(int houseId)
        { }
        private void OnMyHouseCount(int count)
        {
            HouseCount.Value = count;
        }
        private void OnMyTenantCount(int count)
        {
            TenantCount.Value = count;
        }

        // 添加金币按钮
        public void AddGold()
        {
           
            // Uses ad id 2001, the same id whose ad data is created in MainCityView.Awake.
            MonoSingleton<AdManager>.Instance.ShowTimeLimitGiftPopupBox(2001);
           
           
        }

        // 购买房屋
        public void BuyHouse()
        {
            MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Show<BuyHousePopupBoxView>();
        }

        // 获取主场景经验模型
        private MainCityExpModel GetMainCityExpModel()
        {
            Dictionary<int, ExpConfig> expConfigDatas = ConfigDataList<ExpConfig>.Instance.Datas;
            int existedExp = 0;
            // Level 1 has no previous threshold, so progress starts from zero.
            if (Singleton<GameData>.Instance.playerInfo.level >= 2)
            {
                existedExp = expConfigDatas[Singleton<GameData>.Instance.playerInfo.level - 1].Exp;
            }
            // E.g. level 3, config Exp 100 for level 2 and 250 for level 3, player exp 160:
            // curLevelExp 60 and curLevelFullExp 150; a missing level key makes the dictionary
            // lookup throw.
            MainCityExpModel mainCityExpModel = new MainCityExpModel
            {
                curLevelExp = Singleton<GameData>.Instance.playerInfo.exp - existedExp,
                curLevelFullExp = expConfigDatas[Singleton<GameData>.Instance.playerInfo.level].Exp - existedExp
            };
            // Full level once the player level reaches the number of config entries.
            mainCityExpModel.isFullLevel = Singleton<GameData>.Instance.playerInfo.level < expConfigDatas.Count ? false : true;
            return mainCityExpModel;
        }
    }
}
