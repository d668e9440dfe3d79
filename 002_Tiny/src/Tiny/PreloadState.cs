/*
 * Runs the startup preload step. It loads InitConfig and, if enabled, points AppController at the
 * server address stored there. It then starts loading the login scene, sets up the object pools,
 * data managers and ECS, switches to LoginState and registers the task system. When the state is
 * left, InitBuildData copies the build settings from BuildInitConfig into BuildModel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tiny;
using Tiny.Asset;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Fsm;
using Tiny.Gamelogic;
using Tiny.SimpleECS;
using Tiny.UIFrame;
using Tiny.Utility;

namespace Tiny
{
    public class PreloadState:FsmState<GameManager>
    {

        protected internal override void OnEnter(IFsm<GameManager> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.curGameState = GameState.Preload;

            //初始化数据表管理器
            ConfigManager.Instance.GetDatas<InitConfig>();
            if (MonoSingleton<AppController>.Instance.OpenConfigServerAddress)
            {
                // The configured value, InitConfig entry 999, replaces serverAddressURL only when
                // OpenConfigServerAddress is set; otherwise the existing URL stays.
                MonoSingleton<AppController>.Instance.serverAddressURL = ConfigManager.Instance.Get<InitConfig>(999).Value;
                UnityEngine.Debug.Log("设置连接服务器地址："+MonoSingleton<AppController>.Instance.serverAddressURL);
            }       
           
            //预加载场景
            SceneLoader.Instance.LoadScene("LoginScene", false);
            //对象池初始化
            PoolManager.Init();
            TenantDataManager2.Instance.InitData();
            TenantDataManager.Instance.InitData();
            HouseDataManager.Instance.InitData();
            HomeExpoDataManager.Instance.InitData();
            EcsManager.Instance.Init(10);
            ChangeState<LoginState>(fsm);
            TaskSysManager.Instance.OnRegister();
            
            
        }
        protected internal override void OnUpdate(IFsm<GameManager> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }

        protected internal override void OnLeave(IFsm<GameManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            // Running this in OnLeave fills BuildModel's build settings as preload hands off to
            // the next state.
            InitBuildData();
        }

        public void InitBuildData()
        {
            // Each config row is matched by its Key. Rows with other keys are ignored, and a
            // repeated key overwrites the earlier value. Numbers parse with the invariant culture,
            // so "1.5" reads as 1.5 whatever the device locale.
            foreach (var data in ConfigManager.Instance.GetDatas<BuildInitConfig>().Values)
            {
                if (data.Key.Equals("Build_Init_SceneCameraAngle"))
                {
                    MonoSingleton<BuildModel>.Instance.buildInitData.sceneRot = float.Parse(data.Data, CultureInfo.InvariantCulture);
                }
                else if (data.Key.Equals("Build_Init_ItemSpinAngle"))
                {
                    MonoSingleton<BuildModel>.Instance.buildInitData.itemRot = float.Parse(data.Data, CultureInfo.InvariantCulture);
                }
                else if (data.Key.Equals("Build_Init_ItemWallFitDistance"))
                {
                    MonoSingleton<BuildModel>.Instance.buildInitData.wallAdsDis = float.Parse(data.Data, CultureInfo.InvariantCulture);
                }
                else if (data.Key.Equals("Build_Init_ItemMatchDistance1"))
                {
                    MonoSingleton<BuildModel>.Instance.buildInitData.matchingAdsDis = float.Parse(data.Data, CultureInfo.InvariantCulture);
                }
                else if (data.Key.Equals("Build_Init_ItemSequence"))
                {
                    // The dictionary is rebuilt from scratch. The '|'-separated names get 1-based
                    // positions, so "A|B|C" gives A→1, B→2, C→3, and a repeated name makes
                    // Dictionary.Add throw ArgumentException.
                    MonoSingleton<BuildModel>.Instance.buildInitData.sortOrderDic = new Dictionary<string, int>();
                    string[] strs = data.Data.Split('|');
                    int index = 0;
                    foreach (string str in strs)
                    {
                        index++;
                        MonoSingleton<BuildModel>.Instance.buildInitData.sortOrderDic.Add(str, index);
                    }
                }
            }
            
        }

    }
}
