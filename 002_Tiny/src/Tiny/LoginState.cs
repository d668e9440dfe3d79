/*
 * Runs the login phase. Entering resets battle and build data, loads the login scene and UI, and
 * starts config loading one frame later. When the login server signals completion, it sends
 * follow-up requests and loads the battle scene asynchronously, then moves the game manager into
 * InitGame. The GameLoadView opened here is the progress bar that InitGameState keeps advancing.
 */
using Tiny.Battle;
using Tiny.Config;
using Tiny.Fsm;
using ProtoVO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using System;
using System.Collections;

namespace Tiny
{
    public class LoginState : FsmState<GameManager>
    {
        ConfigDataLoader configDataLoader { get { return Singleton<ConfigDataLoader>.Instance; } }
        protected internal override void OnInit(IFsm<GameManager> fsm)
        {
            base.OnInit(fsm);
        }

        protected internal override void OnEnter(IFsm<GameManager> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.curGameState = GameState.Login;
            MonoSingleton<UIManager>.Instance.CloseAllContext();
            MonoSingleton<UIManager>.Instance.HideMask();
            // Cleared on every entry so a later login starts without the previous session's battle
            // and build data.
            MonoEngine.MonoSingleton<BattleModel>.Instance.Clear();
            MonoSingleton<BuildManager>.Instance.Clear();
            Singleton<SignalManager>.Instance.loginServerEnd.AddListener(OnLoginSeverEnd);
            Debug.Log("进入登录状态");
            SceneManager.LoadScene("LoginScene");
            ContextBase<LoginContext>.Instance.OpenView<LoginView>().EnterLogin();
            ContextBase<LoginContext>.Instance.GetModel<LoginModel>().UpdateAccount();
            Input.multiTouchEnabled = false;
            Singleton<ConfigManager>.Instance.GetDataList<BuildingBaseConfig>();
            ContextBase<TipContext>.Instance.OpenView<TipView>();
            MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>();
            MonoSingleton<UIManager>.Instance.Open<TechnologyContext>();
            // Coroutines are started on the GameManager singleton rather than on the state itself.
            MonoSingleton<GameManager>.Instance.StartCoroutine(LoadingConfig());
        }
        protected internal override void OnUpdate(IFsm<GameManager> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }

        protected internal override void OnLeave(IFsm<GameManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            // Unsubscribing keeps a later loginServerEnd signal from starting a second
            // battle-scene load after this state is left.
            Singleton<SignalManager>.Instance.loginServerEnd.RemoveListener(OnLoginSeverEnd);
            MonoSingleton<UIManager>.Instance.Close<LoginContext>();
        }

        void OnLoginSeverEnd()
        {
            Debug.Log("[LoginState] OnLoginSeverEnd 登录服务器结束");
            Singleton<HomeExpoDataManager>.Instance.RequestGoodsList();
            Singleton<DevelopDataManager>.Instance.InitData();
            Singleton<GlobalServer>.Instance.Req_C2SRecoverVitality();
            //跳转场景
            MonoSingleton<GameManager>.Instance.StartCoroutine(LoadingBattleScene());
        }

        IEnumerator LoadingBattleScene()
        {
            ContextBase<GameLoadContext>.Instance.OpenView<GameLoadView>();
            ContextBase<GameLoadContext>.Instance.GetView<GameLoadView>().AddProgress(1);
            AsyncOperation ao = SceneManager.LoadSceneAsync("BattleScene");
            // Waits until the async load finishes before the active scene is checked.
            yield return ao;

            // A mismatch is only logged; the switch to InitGame below happens either way.
            if (!SceneManager.GetActiveScene().name.Equals("BattleScene"))
            {
                Debug.LogError("场景加载异常,当前不是 BattleScene");
            }
            MonoSingleton<GameManager>.Instance.Enter(GameState.InitGame);
        }

        IEnumerator LoadingConfig()
        {
            // Yielding a plain value waits one frame, so the config loader starts after the
            // LoadScene call from OnEnter has had its frame to complete.
            yield return 1;
            configDataLoader.Start();
        }
    }
}
