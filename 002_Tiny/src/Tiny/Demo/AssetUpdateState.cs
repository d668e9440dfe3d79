/*
 * Asset-update step of the GameManager state machine. On entry it records the game state, opens
 * the login view in loading mode, and, when Addressables are enabled, starts an update check.
 * Completion of that check moves to PreloadState, and a download request goes through a
 * network-type check first. Without Addressables it moves straight to PreloadState.
 */
using Tiny.Asset;
using Tiny.Fsm;
using UnityEngine;

namespace Tiny.Demo
{
    public class AssetUpdateState : FsmState<GameManager>
    {
        protected internal override void OnEnter(IFsm<GameManager> fsm)
        {
            base.OnEnter(fsm);
            Debug.Log("进入资源更新状态");

            Utility.MonoSingleton<GameManager>.Instance.curGameState = GameState.AssetUpdate;
            var loginView = Tiny.UIFrame.ContextBase<Gamelogic.LoginContext>.Instance.OpenView<Gamelogic.LoginView>(true);
            loginView.EnterLoading();

            if (Utility.MonoSingleton<AppController>.Instance.OpenAddressables)
            {
                Singleton<AddressablesUpdateManager>.Instance.CheckForAddressableUpdate();
                Singleton<AddressablesUpdateManager>.Instance.completeAction += () =>
                {
                    ChangeState<PreloadState>(fsm);
                };

                Singleton<AddressablesUpdateManager>.Instance.netWorkTypeAction += (action) =>
                {
                    NetTypeToUpdateData(action);
                };
            }
            else
                ChangeState<PreloadState>(fsm);
        }

        protected internal override void OnUpdate(IFsm<GameManager> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }

        protected internal override void OnLeave(IFsm<GameManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);

            // Runs every time this state is left, including on shutdown, so ILRuntime is
            // initialised after the asset step.
            Singleton<ILRuntimeManager>.Instance.Init();
            Debug.Log("离开资源更新状态");
        }

        private void NetTypeToUpdateData(System.Action action)
        {
            var netWorkType = Application.internetReachability;
            switch (netWorkType)
            {
                // Offline: the download action is not run and no prompt appears, so the update
                // does not proceed.
                case NetworkReachability.NotReachable:
                    break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    // On mobile data the download action is bound to the confirm button, so it
                    // runs only if the player agrees.
                    Gamelogic.ConfirmDoubleData data = new Gamelogic.ConfirmDoubleData();
                    data.title = LanguageText.UpdateDataTitle;
                    data.content = LanguageText.UpdateDataContent;
                    data.confirmStr = LanguageText.UpdateDataConfirm;
                    data.cancelStr = LanguageText.UpdateDataCancel;
                    data.confirmAction = action;
                    Gamelogic.TipSignal.ConfirmDoubleSignal.Dispatch(data);
                    break;
                // On a local network or Wi-Fi the download starts without asking.
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    action?.Invoke();
                    break;
                default:
                    break;
            }
        }
    }
}
