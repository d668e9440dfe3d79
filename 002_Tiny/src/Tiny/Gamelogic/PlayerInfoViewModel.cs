/*
 * Holds four bindable values for the player info bar. They are seeded from GameData.playerInfo in
 * OnInitialize, and one is refreshed whenever playerPropertyUpdate names it. GetMainCityExpModel
 * turns experience into a per-level model from the ExpConfig table, and PlayerInfoView also calls
 * it directly in OnEnable.
 */
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class PlayerInfoViewModel : ViewModelBase
    {
        public readonly BindableProperty<int> Level = new BindableProperty<int>();
        public readonly BindableProperty<MainCityExpModel> Exp = new BindableProperty<MainCityExpModel>();
        public readonly BindableProperty<long> Gold = new BindableProperty<long>();
        public readonly BindableProperty<long> HomeExpo = new BindableProperty<long>();

        protected override void OnInitialize()
        {
            base.OnInitialize();
            Singleton<SignalManager>.Instance.playerPropertyUpdate.AddListener(OnPlayerPropertyUpdate);
            Level.SetValue(Singleton<GameData>.Instance.playerInfo.level);
            Exp.SetValue(GetMainCityExpModel());
            Gold.SetValue(Singleton<GameData>.Instance.playerInfo.coin);
            HomeExpo.SetValue(Singleton<GameData>.Instance.playerInfo.fairCoin);
        }

        public override void OnDestory()
        {
            base.OnDestory();
            Singleton<SignalManager>.Instance.playerPropertyUpdate.RemoveListener(OnPlayerPropertyUpdate);
        }

        /// <summary>
        /// Only the four names below are handled; any other property name is ignored.
        /// </summary>
        private void OnPlayerPropertyUpdate(string name)
        {
            if (name == "level")
            {
                Level.Value = Singleton<GameData>.Instance.playerInfo.level;
            }
            else if (name == "coin")
            {
                Gold.Value = Singleton<GameData>.Instance.playerInfo.coin;
            }
            else if (name == "exp")
            {
                Exp.Value = GetMainCityExpModel();
            }
            else if (name == "fairCoin")
            {
                HomeExpo.Value = Singleton<GameData>.Instance.playerInfo.fairCoin;
            }
        }

        public void AddGold()
        {
            // Gold click action from PlayerInfoView: opens the time-limited gift popup with id
            // 2001.
            MonoSingleton<AdManager>.Instance.ShowTimeLimitGiftPopupBox(2001);
        }
        public MainCityExpModel GetMainCityExpModel()
        {
            var expConfigList = ConfigDataList<ExpConfig>.Instance.Datas;
            // ExpConfig Exp values are treated as cumulative totals, and the entry at level - 1 is
            // subtracted as the start of the current level. For example, at level 3 with entries
            // [2] = 100 and [3] = 250, player exp 160 gives curLevelExp 60 and curLevelFullExp
            // 150. Below level 2 the offset stays 0.
            var expIndex = 0;
            //大于1级的话,需要去到去本级的EXP,等级由0开始
            if (Singleton<GameData>.Instance.playerInfo.level >= 2)
                expIndex = expConfigList[Singleton<GameData>.Instance.playerInfo.level - 1].Exp;
            // isFullLevel becomes true once the level reaches the number of config entries.
            MainCityExpModel mainCityExpModel = new MainCityExpModel()
            {
                curLevelExp = Singleton<GameData>.Instance.playerInfo.exp - expIndex,
                curLevelFullExp = expConfigList[Singleton<GameData>.Instance.playerInfo.level].Exp - expIndex,
                isFullLevel = expConfigList.Count <= Singleton<GameData>.Instance.playerInfo.level ? true : false,
            };
            return mainCityExpModel;
        }
    }
}
