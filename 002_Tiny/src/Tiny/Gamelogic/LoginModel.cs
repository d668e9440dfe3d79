/*
 * Runs the login sequence and keeps its results in the GameData singleton. On initialize it loads
 * the saved account, registers network handlers for the login check and player info messages, sets
 * the TCP reconnect callbacks, and listens for SDK login success. A manual login or an SDK success
 * posts the account to the HTTP login server. A successful JSON reply gives a game address and
 * connect key; the model opens a TCP connection and sends C2SLogin. The login reply fills
 * GameData, and the player info reply finishes the sequence by dispatching loginServerEnd.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ProtoVO;
using UnityEngine;
using Tiny.UIFrame;
using Tiny.Utility;

namespace Tiny.Gamelogic
{
    public class LoginModel : ViewModelBase
    {
        /// <summary>
        /// LoginView binds handlers under the names "Account" and "IsSDK", matching these two
        /// properties.
        /// </summary>
        public readonly BindableProperty<string> Account = new BindableProperty<string>();
        public readonly BindableProperty<bool> IsSDK = new BindableProperty<bool>();

        protected override void OnInitialize()
        {
            base.OnInitialize();
            UpdateAccount();
            IsSDK.Value = MonoSingleton<SDKManager>.Instance.isSDK;
            Singleton<Tiny.Network.NetManager>.Instance.AddMsgEvent(Game.AUTH_LOGIN_CHECK, GameServerLoginCallback);
            Singleton<Tiny.Network.NetManager>.Instance.AddMsgEvent(Game.GT_PLAYER_INFO, OnPlayerInfoResponse);
            // These use plain assignment, so they replace any reconnect callbacks set earlier
            // instead of adding to them.
            Singleton<Tiny.Network.NetManager>.Instance.Tcp.OnReconnected = RequestReconnect;
            Singleton<Tiny.Network.NetManager>.Instance.Tcp.OnReconnectConfirm = OnReconnectConfirm;
            
            Singleton<SignalManager>.Instance.loginSDKSuccess.AddListener(OnLoginSDKSuccess);
        }

        public override void OnDestory()
        {
            base.OnDestory();
            Singleton<SignalManager>.Instance.loginSDKSuccess.RemoveListener(OnLoginSDKSuccess);
        }

        public void UpdateAccount()
        {
            // "123" is the fallback when nothing is stored under TheTenants_Account; a stored
            // value overwrites it.
            Account.Value = "123";
            if (PlayerPrefs.HasKey("TheTenants_Account"))
            {
                Account.Value = PlayerPrefs.GetString("TheTenants_Account");
            }
        }
        
        /// <summary>
        /// 点击登录按键
        /// </summary>
        public void Login(string account)
        {
            // An empty account shows a popup and sends no request.
            if (account.Length == 0)
            {
                PopupBoxManager.ShowFlutterPopupBox("请输入账号");
                return;
            }

            Dictionary<string, string> formValue = new Dictionary<string, string>();
            formValue["account"] = account;
            // The account is saved as soon as the request is posted, whatever the server later
            // replies.
            RequestHttpServerLogin(formValue);
            //记录登录账号
            PlayerPrefs.SetString("TheTenants_Account", account);
        }

        /// <summary>
        /// 请求登录验证服
        /// </summary>
        public void RequestHttpServerLogin(Dictionary<string, string> formValue)
        {
            Debug.LogWarning("LoginModel.RequestHttpLogin " + MonoSingleton<AppController>.Instance.serverAddressURL +
                             " account " + formValue["account"]);
            // The server's reply body is passed as a string to OnRequestHttpLoginCompleted.
            Singleton<Tiny.Network.NetManager>.Instance.Post(MonoSingleton<AppController>.Instance.serverAddressURL, "data", formValue, OnRequestHttpLoginCompleted);
        }

        //请求回调
        private void OnRequestHttpLoginCompleted(string text)
        {
            Debug.Log("LoginModel.OnRequestHttpLoginCompleted");
            // A literal "-1" body means failure; any other body is parsed as JSON.
            if (text == "-1")
            {
                Debug.Log("LoginModel.OnRequestHttpLoginCompleted 登录失败");
                PopupBoxManager.ShowFlutterPopupBox("登录失败");
                return;
            }
            //有返回值的情况下 主要用作返回给客户端连接游戏服的信息
            JObject jObj = JsonConvert.DeserializeObject<JObject>(text);
            // A result of 0 means success; any other value is handed to ErrorCodeManager as an
            // error code.
            int result = (int) jObj["result"];
            if (result == 0)
            {
                string connectKey = jObj["connectKey"].ToString();
                string gameAddr = jObj["gameAddr"].ToString();
                string account = jObj["account"].ToString();
                // gameHttp is optional, and HttpAddress is only updated when the reply contains
                // it.
                var httpg = jObj["gameHttp"];
                if (httpg != null)
                                    Singleton<GameData>.Instance.HttpAddress = httpg.ToString();
                Debug.Log("LoginModel.OnRequestHttpLoginCompleted 连接Http服务器成功 gameAddr " + gameAddr);
                string[] ipStr = gameAddr.Split(':');
                bool isIp = Singleton<Tiny.Network.NetManager>.Instance.IsIp(ipStr[0]);
                Singleton<Tiny.Network.NetManager>.Instance.Connect(Tiny.Network.NetSocketType.Tcp, ipStr[0],
                    int.Parse(ipStr[1]), isIp);
                // The game login request is sent right after Connect is called, using the account
                // and connect key from the HTTP reply.
                RequestGameServerLogin(account, connectKey);
            }
            else
            {
                ErrorCodeManager.Show(result);
            }
        }

        //请求连接游戏服
        private void RequestGameServerLogin(string account, string connectKey)
        {
            C2SLogin login = new C2SLogin();
            login.account = account;
            login.connectKey = connectKey;
            // platId and platToken are fixed values; only the client version comes from
            // Application.version.
            login.platId = 987654321;
            login.platToken = "tokenName";
            login.clientVersion = Application.version;
            Debug.Log("[LoginModel] 请求登录游戏服 account " + login.account + " platId " +
                      login.platId + " platToken " + login.platToken + " assetVersion " + login.clientVersion);
            Singleton<Tiny.Network.NetManager>.Instance.Send(Game.AUTH_LOGIN_CHECK, 10, login);
        }

        //断线重连：连上后用玩家和重连KEY确认会话(1103回复)
        private void RequestReconnect()
        {
            // Tcp.OnReconnected calls this method. It sends the stored PlayerId and
            // TcpReconnectKey as message 1102.
            C2SReconnect reconnect = new C2SReconnect();
            reconnect.playerId = Singleton<GameData>.Instance.PlayerId;
            reconnect.reconnectKey = Singleton<GameData>.Instance.TcpReconnectKey;
            Singleton<Tiny.Network.NetManager>.Instance.Send(1102, 0, reconnect);
        }

        private void OnReconnectConfirm(int result, string reconnectKey)
        {
            // The new key is stored so the next reconnect sends it. The result argument is not
            // checked.
            Singleton<GameData>.Instance.TcpReconnectKey = reconnectKey;
        }

        private void GameServerLoginCallback(cocosocket4unity.ByteBuf msg)
        {
            S2CLogin loginRet = Tiny.Network.ProtoUtil.Decode<S2CLogin>(msg);
            // On success, the reconnect key stored here is the one RequestReconnect later sends.
            // The server time is written to both LoginServerTime and GameServerTime.
            if (loginRet.result == 0)
            {
                Debug.Log("[LoginModel] 游戏服登录成功 playerId " + loginRet.playerId + " name " + loginRet.name +
                          " newRole " + loginRet.newRole + " serverTime " +
                          loginRet.serverTime);
                Singleton<GameData>.Instance.PlayerId = loginRet.playerId;
                Singleton<GameData>.Instance.PlayerName = loginRet.name;
                Singleton<GameData>.Instance.TcpReconnectKey = loginRet.reconnectKey;
                Singleton<GameData>.Instance.NewRole = loginRet.newRole;

                Singleton<GameData>.Instance.LoginServerTime = loginRet.serverTime;
                Singleton<GameData>.Instance.GameServerTime = loginRet.serverTime;
                Singleton<HomeExpoDataManager>.Instance.SetRefreshGoodsTime(Singleton<GameData>.Instance.GameServerTime2, Tiny.Config.InitConfig.player_init_reset_time);  

            }
            else
            {
                ErrorCodeManager.Show(loginRet.result);
                Debug.Log("[LoginModel] 游戏服登录失败 result " + loginRet.result);
                // A failed game login closes the TCP connection.
                Singleton<Tiny.Network.NetManager>.Instance.Tcp.ExitConnect();
            }
        }

        private void OnPlayerInfoResponse(cocosocket4unity.ByteBuf msg)
        {
            Debug.Log("[LoinModel] 收到玩家信息消息");
            S2CPlayerInfo playeInfo = Tiny.Network.ProtoUtil.Decode<S2CPlayerInfo>(msg);
            // Storing the player info completes the login. SDK events are reported and
            // loginServerEnd is dispatched only after this.
            Singleton<GameData>.Instance.playerInfo = playeInfo.playerInfo;
            MonoSingleton<SDKManager>.Instance.PlayerStateEvent((int) SDKManager.GameStatementEnum.ServerLogin, "游戏登录成功");
            MonoSingleton<SDKManager>.Instance.GameLoginSuccessEvent();
            Singleton<SignalManager>.Instance.loginServerEnd.Dispatch();
        }

        /// <summary>
        /// sdk登录成功
        /// </summary>
        private void OnLoginSDKSuccess()
        {
            Debug.Log("[LoinModel] SDK登录成功");
            Dictionary<string, string> formValue = new Dictionary<string, string>();
            // The SDK path uses the SDK user's OpenID as the account. Unlike Login, it does not
            // save the account to PlayerPrefs.
            formValue["account"] = MonoSingleton<SDKManager>.Instance.lgUser.OpenID;
            RequestHttpServerLogin(formValue);
            MonoSingleton<SDKManager>.Instance.PlayerStateEvent((int) SDKManager.GameStatementEnum.GameLogin, "调用游戏登录");
        }
    }
}
