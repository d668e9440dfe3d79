/*
 * Game manager of the boot scene. It owns the game state machine (asset update, preload, login,
 * game init, main game, and the legacy main-city state), started at the asset update on the first
 * frame after the net handlers that no screen registers are in place. Each frame it processes the
 * received network messages and advances the service timers and the local clock. It also loads
 * sprites by key ("atlas+sprite" or a plain name), opens the screen a SkipConfigData row points
 * at, and tells whether the develop point of such a row is active.
 */
using strange.extensions.signal.impl;
using Tiny.Asset;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Demo;
using Tiny.Fsm;
using Tiny.Gamelogic;
using Tiny.Network;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class GameManager : MonoSingleton<GameManager>
    {
        /// <summary>
        /// 当前游戏状态
        /// </summary>
        public GameState curGameState;

        /// <summary>
        /// 进入主城
        /// </summary>
        public Signal onEnterMainCitySignal = new Signal();

        private IFsm<GameManager> fsm;

        private ResourceLoader resourceLoader = new ResourceLoader();

        private void Start()
        {
            //消息监听
            GlobalServer.Instance.Init();
            BusinessManager.Instance.Init();
            CountDown.Instance.OnRegister();

            fsm = MonoSingleton<AppController>.Instance.fsmManager.CreateFsm("GameManager", this,
                new AssetUpdateState(),
                new PreloadState(),
                new LoginState(),
                new InitGameState(),
                new MainGameState(),
                new MainCityState());
            fsm.Start<AssetUpdateState>();
        }

        protected override void Update()
        {
            base.Update();
            NetManager.Instance.Update();
            CountDown.Instance.Update();
            GameData.Instance.Update();
        }

        /// <summary>
        /// 切换游戏状态
        /// </summary>
        public void Enter(GameState state)
        {
            switch (state)
            {
                case GameState.AssetUpdate:
                    fsm.ChangeState<AssetUpdateState>();
                    break;
                case GameState.Preload:
                    fsm.ChangeState<PreloadState>();
                    break;
                case GameState.Login:
                    fsm.ChangeState<LoginState>();
                    break;
                case GameState.InitGame:
                    fsm.ChangeState<InitGameState>();
                    break;
                case GameState.MainGame:
                    fsm.ChangeState<MainGameState>();
                    break;
            }
        }

        /// <summary>
        /// 加载Sprite, "图集+图片" 或图片名
        /// </summary>
        public Sprite LoadSprite(string imagePath)
        {
            string[] names = imagePath.Split('+');
            if (names.Length == 2)
            {
                //图集中的图片
                return resourceLoader.LoadAsset<Sprite>(names[0] + "[" + names[1] + "]");
            }
            return resourceLoader.LoadAsset<Sprite>(imagePath);
        }

        public T LoadAsset<T>(string path) where T : UnityEngine.Object
        {
            return resourceLoader.LoadAsset<T>(path);
        }

        /// <summary>
        /// 按跳转表打开界面: ModuleId 为主界面菜单按钮(0发展 1卡牌 2服务 3采购 4展厅), 跳转发展时 Par 为定位的发展节点
        /// </summary>
        public void OpenContextFromConfig(int configId)
        {
            SkipConfigData config = ConfigManager.Instance.Get<SkipConfigData>(configId);
            if (config.ModuleId == 0)
            {
                DevelopDataManager.Instance.SetFoucsNode(int.Parse(config.Par));
            }
            SignalManager.Instance.selectMainCityBtn.Dispatch((MainCityBtnType)config.ModuleId);
        }

        /// <summary>
        /// 跳转表指向的发展节点是否已激活
        /// </summary>
        public bool IsUnLockDevelopInfo(int development)
        {
            SkipConfigData config = ConfigManager.Instance.Get<SkipConfigData>(development);
            return MonoEngine.MonoSingleton<BattleModel>.Instance.DevelopIsActive(int.Parse(config.Par));
        }
    }
}
