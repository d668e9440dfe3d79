/*
 * Popup for a building that is still locked, opened when a 2D house is clicked. It shows the
 * building's name, unlock text, level-1 icon and build cost, and wires the build button to the
 * checks and server request that unlock the building. The caller picks LockView when the player's
 * level is below the unlock level and UnLockView otherwise. Both store the building id through
 * UpdateView, and the build button's request later sends that stored id. Clicking the root object
 * or the close button hides the view, and every Hide through this class dispatches
 * CloseTenantViewSignal before the base hide.
 */
using System;
using System.Collections.Generic;
using MonoEngine;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class BeBuildUnlockModel : ViewModelBase
    {
    }
    /// <summary>
    /// The popup's content comes from config lookups keyed by the id passed to LockView or
    /// UnLockView, not from its CommonPopModel.
    /// </summary>
    public class BeBuildUnlockView: UnityGuiView<CommonPopModel>
    {
        /// <summary>
        /// Set by UpdateView and read by the build button's closure when clicked, so LockView or
        /// UnLockView must run before the button is used.
        /// </summary>
        private int houseId;
        [UIPath("Title")] public Text titleTex;
        [UIPath("Image/Icon")] public Image iconImg;
        [UIPath("Image/Info")] public Text infoTex;
        /// <summary>
        /// Hint panel whose text is a skip config description. UpdateView shows it only while the
        /// building's prerequisite is unmet.
        /// </summary>
        [UIPath("Image/UnLockTip")]public GameObject unLockTip;
        [UIPath("CloseBtn")] public PointerClickListener closeBtn;
        /// <summary>
        /// Shown in place of buildBtn when the player is under the unlock level. Its click only
        /// hides the popup and flashes a message.
        /// </summary>
        [UIPath("Image/UnLockBuildBtn")] public PointerClickListener lockBuildBtn;
        [UIPath("Image/BuildBtn")] public PointerClickListener buildBtn;
        
        /// <summary>
        /// Fetched from the exhibition context on every access, so HomeState is read at the moment
        /// of the click or update.
        /// </summary>
        ExhibitionModel exhibitionModel => ContextBase<ExhibitionContext>.Instance.GetModel<ExhibitionModel>();
        /// <summary>
        /// The whole upgrade table, fetched from ConfigManager on each access and searched by
        /// building id and level.
        /// </summary>
        private List<BuildingUpgradeConfig> buildLevelUpCfgList => Singleton<ConfigManager>.Instance.GetDataList<BuildingUpgradeConfig>();
        public override void OnInjectComplete(List<System.Object> components)
        {
            base.OnInjectComplete(components);
            // Clicking the view's root object closes it in the same way as the close button.
            PointerClickListener.Get(obj).onClick += (go) => { Hide(true); };
            closeBtn.onClick += (go) => { Hide(true); };
        }
        
        public void LockView(int buildId)
        {
            lockBuildBtn.gameObject.SetActive(true);
            buildBtn.gameObject.SetActive(false);
            var cfg = Singleton<ConfigManager>.Instance.Get<BuildingBaseConfig>(buildId);
            // The label embeds cfg.UnlockLevel, so a building with UnlockLevel 8 shows 8 in the
            // text.
            lockBuildBtn.GetComponentInChildren<Text>().text = $"等级{cfg.UnlockLevel}解锁";
            UpdateView(buildId, cfg);
            // Assigned with = rather than +=, so reopening the popup replaces the previous handler
            // instead of stacking another one.
            lockBuildBtn.onClick = (go) =>
            {
                Hide(true);
                PopupBoxManager.ShowFlutterPopupBox($"解锁等级不足!");
            };
        }
        public void UnLockView(int buildId)
        {
            var buildCfg = Singleton<ConfigManager>.Instance.Get<BuildingBaseConfig>(buildId);
            lockBuildBtn.gameObject.SetActive(false);
            buildBtn.gameObject.SetActive(true);
            UpdateView(buildId,buildCfg);
            // Also assigned with =, so only the handler for the most recent buildId fires.
            buildBtn.onClick = (go) =>
            {
                // The popup closes before any check, so a failed check leaves it closed and shows
                // only the flutter message.
                Hide(true);
                //金额筛选
                var unlockCostId = int.Parse(buildCfg.BuildCost.Split('_')[0]);
                var unlockCost = int.Parse(buildCfg.BuildCost.Split('_')[1]);
                // Houses need the decorationHall module before anything else is checked.
                if (buildCfg.Type == (int)BuildType.House)
                {
                    if (!Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.decorationHall,false))
                    {
                        PopupBoxManager.ShowFlutterPopupBox($"展厅未解锁!");
                        return;
                    }
                    // A house is charged and built only when HomeState returns 3. In any other
                    // state, the click opens the exhibition context instead.
                    if (exhibitionModel.HomeState() == 3)
                    {
                        // Money is checked before level, so a player short of both sees only the
                        // currency message and the ad popup.
                        if (!Singleton<GameData>.Instance.CheckMoney(unlockCostId, unlockCost))
                        {
                            PopupBoxManager.ShowFlutterPopupBox($"货币不足！");
                            Tiny.Utility.MonoSingleton<AdManager>.Instance.ShowMoneyDeficitPopupBox();
                            return;
                        }

                        if (Singleton<GameData>.Instance.playerInfo.level < buildCfg.UnlockLevel)
                        {
                            PopupBoxManager.ShowFlutterPopupBox($"等级不足!");
                            return;
                        }
                        // Target level 1 requests the first build of the house stored in houseId.
                        MonoEngine.MonoSingleton<BattleModel>.Instance.ReqBuildUpgrade(
                            houseId, 1);
                    }
                    else
                    {
                        // Takes the first PavilionConfig with ChallengeType 2, opens its SkipId
                        // context and sets isOpenHome on ExhibitionView. If no such row exists,
                        // Find returns null and reading SkipId throws.
                        var cfgId=ConfigManager.Instance.GetDataList<PavilionConfig>()
                            .Find(x=>x.ChallengeType.Equals(2)).SkipId;
                        Tiny.Utility.MonoSingleton<GameManager>.Instance.OpenContextFromConfig(cfgId);
                        ExhibitionContext.Instance.GetView<ExhibitionView>().isOpenHome = true;
                    }
                    
                }
                else
                {
                    // A non-house building with a SkipID needs the develop module unlocked. If the
                    // module is locked, the click does nothing beyond closing the popup.
                    if (buildCfg.SkipID != 0)
                    {
                        if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.develop, true))
                        {
                            // Once the develop entry for SkipID is unlocked, the usual money and
                            // level checks apply. Before that, the click opens the SkipID context
                            // instead.
                            if (Tiny.Utility.MonoSingleton<GameManager>.Instance.IsUnLockDevelopInfo(buildCfg.SkipID))
                            {
                                if (!Singleton<GameData>.Instance.CheckMoney(unlockCostId, unlockCost))
                                {
                                    PopupBoxManager.ShowFlutterPopupBox($"货币不足！");
                                    Tiny.Utility.MonoSingleton<AdManager>.Instance.ShowMoneyDeficitPopupBox();
                                    return;
                                }

                                if (Singleton<GameData>.Instance.playerInfo.level < buildCfg.UnlockLevel)
                                {
                                    PopupBoxManager.ShowFlutterPopupBox($"等级不足!");
                                    return;
                                }

                                // Business uses ReqBuildUpgrade and Apart uses
                                // ReqApartmentUpgrade. Any other type passes the checks but sends
                                // no request.
                                if (buildCfg.Type == (int) BuildType.Business||
                                    buildCfg.Type == (int) BuildType.House)
                                {
                                    MonoEngine.MonoSingleton<BattleModel>.Instance.ReqBuildUpgrade(
                                        houseId, 1);
                                }
                                if(buildCfg.Type==(int)BuildType.Apart)
                                {
                                    MonoEngine.MonoSingleton<BattleModel>.Instance.ReqApartmentUpgrade(houseId, 1);
                                }
                            }
                            else
                            {
                                Tiny.Utility.MonoSingleton<GameManager>.Instance.OpenContextFromConfig(buildCfg.SkipID);
                            }
                        }
                    }
                    else
                    {
                        // A building with SkipID 0 skips the module checks and goes straight to
                        // the money and level checks.
                        if (!Singleton<GameData>.Instance.CheckMoney(unlockCostId, unlockCost))
                        {
                            PopupBoxManager.ShowFlutterPopupBox($"货币不足！");
                            Tiny.Utility.MonoSingleton<AdManager>.Instance.ShowMoneyDeficitPopupBox();
                            return;
                        }

                        if (Singleton<GameData>.Instance.playerInfo.level < buildCfg.UnlockLevel)
                        {
                            PopupBoxManager.ShowFlutterPopupBox($"等级不足!");
                            return;
                        }

                        if (buildCfg.Type == (int) BuildType.Business||
                                    buildCfg.Type == (int) BuildType.House)
                        {
                            MonoEngine.MonoSingleton<BattleModel>.Instance.ReqBuildUpgrade(
                                houseId, 1);
                        }
                        if(buildCfg.Type==(int)BuildType.Apart)
                        {
                            MonoEngine.MonoSingleton<BattleModel>.Instance.ReqApartmentUpgrade(houseId,1); 
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Shared by LockView and UnLockView. It hides the map's unlock tip, records houseId, fills
        /// the texts, and then loads the icon, cost and tip. With no level-1 upgrade row, it logs
        /// an error and returns before the cost and tip sections, which keep whatever the previous
        /// opening set.
        /// </summary>
        private void UpdateView(int buildId,BuildingBaseConfig cfg)
        {
            MonoEngine.MonoSingleton<BattleManager>.Instance.HideTipUnlock();
            // Stored before any early return, so the build button always targets the building last
            // passed in.
            houseId = buildId;
            var house2D= MonoEngine.MonoSingleton<BattleManager>.Instance.GetHouse2D(buildId);
            titleTex.text = cfg.Name;
            infoTex.text = cfg.UnlockDec;
            var buildLevelCfg = buildLevelUpCfgList.Find(x => x.BuildingId == buildId && x.Level == 1);
            if (buildLevelCfg ==null)
            {
                Debug.LogError($"BuildingUpgradeConfig 找不到建筑对应等级数据 buildeId={buildId}  level=1" );
                return;
            }
            iconImg.sprite = resourceLoader.LoadAsset<Sprite>(buildLevelCfg.BuildingIcon);
            //金额筛选
            var unlockCostId = int.Parse(cfg.BuildCost.Split('_')[0]);
            var unlockCfg = Singleton<ConfigManager>.Instance.Get<ItemConfig>(unlockCostId);
            // Only the literal amount "0" hides the cost row and enlarges the Build label to 35.
            // Any other amount, such as "500", shows the item icon and Tools.MoneyChange(500) at
            // size 25.
            if (cfg.BuildCost.Split('_')[1] == "0")
            {
                buildBtn.transform.Find("Cost").gameObject.SetActive(false);
                buildBtn.transform.Find("Build").GetComponent<Text>().fontSize = 35;
            }
            else
            {
                buildBtn.transform.Find("Cost").gameObject.SetActive(true);
                buildBtn.transform.Find("Build").GetComponent<Text>().fontSize = 25;
                buildBtn.transform.Find("Cost/Icon").GetComponent<Image>().sprite = unlockCfg.iconSprite;
                buildBtn.transform.Find("Cost/Text").GetComponent<Text>().text =
                    Tools.MoneyChange(int.Parse(cfg.BuildCost.Split('_')[1]));
            }
            // For a house, the tip text always comes from the skip config of the ChallengeType-2
            // pavilion, but the tip is visible only while HomeState returns 2.
            if (cfg.Type == (int) BuildType.House)
            {
                var exConfig=Singleton<ConfigManager>.Instance.GetDataList<PavilionConfig>()
                    .Find(x => x.ChallengeType.Equals(2));
                var skipCfg = Singleton<ConfigManager>.Instance.Get<SkipConfigData>(exConfig.SkipId);
                unLockTip.transform.Find("Text").GetComponent<Text>().text = skipCfg.SkipDec;
                
                if (exhibitionModel.HomeState() == 2)
                {
                    unLockTip.SetActive(true);
                }
                else
                {
                    unLockTip.SetActive(false);
                }
            }
            else
            {
                var cfgBase = Singleton<ConfigManager>.Instance.Get<BuildingBaseConfig>(buildId);
                if (cfgBase.SkipID != 0)
                {
                    var skipCfg = Singleton<ConfigManager>.Instance.Get<SkipConfigData>(cfgBase.SkipID);

                    // The tip stays visible while the develop entry is locked, which matches the
                    // click branch that opens the SkipID context instead of building.
                    if (!Tiny.Utility.MonoSingleton<GameManager>.Instance.IsUnLockDevelopInfo(cfgBase.SkipID))
                    {
                        unLockTip.SetActive(true);
                        unLockTip.transform.Find("Text").GetComponent<Text>().text = skipCfg.SkipDec;
                    }
                    else
                    {
                        unLockTip.SetActive(false);
                    }
                }
                else
                {
                    unLockTip.SetActive(false);
                }
            }

        }
        public override void Reveal(bool immediate = true, Action action = null)
        {
            base.Reveal(immediate, action);
            // Runs after the base reveal, passing the build button's transform to signal
            // listeners.
            HelperSignal.OpenBuildUnlockSignal.Dispatch(buildBtn.transform);
        }

        public override void Hide(bool immediate = true, Action action = null)
        {
            // Dispatched before the base hide, so listeners run while the popup is still active.
            HelperSignal.CloseTenantViewSignal.Dispatch();
            base.Hide(immediate, action);
        }
        
    }
}
