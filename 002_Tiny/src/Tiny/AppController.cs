/*
 * Application controller of the boot scene. It holds the start-up settings the boot scene sets
 * (login server address, whether the address comes from InitConfig, whether Addressables are
 * updated, the login type and the debug cheat), owns the FSM manager that every state machine of
 * the game is created from and ticks all of them each frame, and starts the scene loader and the
 * SDK once. Its object, with the boot managers under it, survives scene loads.
 */
using Tiny.Asset;
using Tiny.Fsm;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class AppController : MonoSingleton<AppController>
    {
        /// <summary>
        /// 登录服地址
        /// </summary>
        public string serverAddressURL;

        /// <summary>
        /// 是否使用数据表(InitConfig 999)中的登录服地址
        /// </summary>
        public bool OpenConfigServerAddress;

        /// <summary>
        /// 是否开启Addressables资源更新
        /// </summary>
        public bool OpenAddressables;

        /// <summary>
        /// 登录方式
        /// </summary>
        public LoginType loginType;

        /// <summary>
        /// 金手指(调试用)
        /// </summary>
        public bool goldenFinger;

        /// <summary>
        /// 状态机管理器
        /// </summary>
        public FsmManager fsmManager { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
            fsmManager = new FsmManager();
        }

        private void Start()
        {
            SceneLoader.Instance.Init();
            MonoSingleton<SDKManager>.Instance.Init();
        }

        protected override void Update()
        {
            base.Update();
            fsmManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}
