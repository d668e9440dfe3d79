/*
 * Level-up celebration popup. UpdateView shows the building's name and the icons for the previous
 * and new level, and stores the building id and level. The unlock button then hides the popup,
 * closes the service view and asks BattleManager to apply the level-up for that pair. For half a
 * second after each UpdateView, a mask is active and button clicks are ignored.
 */
using System.Collections.Generic;
using MonoEngine;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Timers;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class BuildLevelUpPopModel : ViewModelBase
    {
    }
    public class BuildLevelUpPopView: UnityGuiView<BuildLevelUpPopModel>
    {
        /// <summary>
        /// A single handle is reused for the mask timer. It is cancelled before each restart and on
        /// click, so at most one hide-mask callback is pending.
        /// </summary>
        private vp_Timer.Handle timerHandle = new vp_Timer.Handle();
        /// <summary>
        /// x holds the building id and y the new level, as passed to HouseLevelUp.
        /// </summary>
        private Vector2Int houseLevelInfo;
        [UIPath("Image/Info")] public Text levelInfoTex;
        [UIPath("LastLevel/Icon")] public Image lastLeveImage;
        [UIPath("NowLevel/Icon")] public Image nowLeveImage;
        [UIPath("UnLockBtn")] public UIEventListener unLockBtn;
        [UIPath("Mask")] public GameObject mask;
        private List<BuildingUpgradeConfig> buildLevelUpCfgList => Singleton<ConfigManager>.Instance.GetDataList<BuildingUpgradeConfig>();
        protected override void Awake()
        {
            base.Awake();
            
        }

        public override void OnInjectComplete(List<object> components)
        {
            base.OnInjectComplete(components);
            unLockBtn.onClick += (go,data) =>
            {
                // While the mask is up, the click is ignored and the popup stays open.
                if(mask.activeSelf)
                {
                    return;
                }
                Hide(true);
                BattleServerSignal.CloseServiceViewSignal.Dispatch();
                MonoEngine.MonoSingleton<BattleManager>.Instance.HouseLevelUp(houseLevelInfo.x,houseLevelInfo.y);
                timerHandle.Cancel();
            };
        }
        
        public void UpdateView(int buildId,int level)
        {
            timerHandle.Cancel();
            mask.SetActive(true);
            vp_Timer.In(0.5f, () => {  mask.SetActive(false);}, timerHandle);
            levelInfoTex.text = $"恭喜{ConfigManager.Instance.Get<BuildingBaseConfig>(buildId).Name}升级";
            houseLevelInfo=new Vector2Int(buildId, level);
            // For level 3, the icons of levels 2 and 3 are shown. If either row is missing, Find
            // returns null and loading the sprite throws.
            var lastLevel = level - 1;
            var buildLevelCfgLast = buildLevelUpCfgList.Find(x => x.BuildingId == buildId && x.Level == lastLevel);
            var buildLevelCfgNow = buildLevelUpCfgList.Find(x => x.BuildingId == buildId && x.Level == level);
            lastLeveImage.sprite = resourceLoader.LoadAsset<Sprite>(buildLevelCfgLast.BuildingIcon);
            nowLeveImage.sprite = resourceLoader.LoadAsset<Sprite>(buildLevelCfgNow.BuildingIcon);
        }
    }
}
