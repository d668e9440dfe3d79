/*
 * Popup that shows a building's name and level-1 icon for the id given to UpdateView. The close
 * button hides it and moves the camera to that building. houseId stays -1 until UpdateView sets
 * it.
 */
using System.Collections.Generic;
using MonoEngine;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.U2D;

namespace Tiny.Gamelogic
{
    public class BuildUnlockPopModel : ViewModelBase
    {
    }
    public class BuildUnlockPopView: UnityGuiView<CommonPopModel>
    {
        [UIPath("Icon")] public Image Icon;
        [UIPath("Name")] public Text buildName;
        [UIPath("BuildBtn")] public PointerClickListener buildBtn;
        [UIPath("CloseBtn")] public PointerClickListener closeBtn;
        private int houseId=-1;
        private List<BuildingUpgradeConfig> buildLevelUpCfgList => Singleton<ConfigManager>.Instance.GetDataList<BuildingUpgradeConfig>();
        public override void OnInjectComplete(List<System.Object> components)
        {
            base.OnInjectComplete(components);
            buildBtn.onClick += OnClick;
            // Closing both hides the popup and pans the camera to houseId. Before any UpdateView,
            // that id is -1.
            closeBtn.onClick += (go) => { Hide(true);MonoEngine.MonoSingleton<BattleManager>.Instance.CameraMoveToBuild(houseId); };

        }

        
        public void UpdateView(int buildId)
        {
            houseId = buildId;
            var houseView= MonoEngine.MonoSingleton<BattleManager>.Instance.GetHouse2D(buildId);
            var cfg= Singleton<ConfigManager>.Instance.Get<BuildingBaseConfig>(buildId);
            buildName.text = cfg.Name;
            
            // Without a level-1 upgrade row, the method logs a warning and returns, and the icon
            // keeps its previous sprite.
            var buildLevelCfg = buildLevelUpCfgList.Find(x => x.BuildingId == buildId && x.Level == 1);
            if(buildLevelCfg == null)
            {
                Debug.LogWarning($"BuildingUpgradeConfig 找不到建筑对应等级数据 buildeId={buildId} level={1}" );
                return;
            }
            Icon.sprite =  resourceLoader.LoadAsset<Sprite>(buildLevelCfg.BuildingIcon);
        }

        private void OnClick(GameObject go)
        {
            if (go.Equals(buildBtn.gameObject))
            {
                
            }else if (go.Equals(closeBtn.gameObject))
            {
                
            }
        }
    }
}
