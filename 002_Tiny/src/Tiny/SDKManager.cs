/*
 * Wraps the LGSDKCore SDK for the game. Awake sets isSDK; Init then calls InitSDK, which starts
 * the SDK with InitSuccess as its callback and installs the global login, real-name and
 * anti-addiction callbacks. InitSuccess preloads a rewarded video ad and reports the first
 * player-state event. Login starts the SDK login; its success callback reports further events,
 * sets the analytics user ID and signals the game. Each ...Event method builds a small JsonData
 * object, sends it through AppLogService.OnEventV3 and returns at once when isSDK is false. Update
 * expires a cached rewarded ad after a fixed time so that a fresh one is loaded.
 */
using UnityEngine;
using LitJson;
using System.Runtime.InteropServices;
using FenvaDex.Union;
using Tiny.Utility;

namespace Tiny
{
    public partial class SDKManager : MonoSingleton<SDKManager>
    {

        /// <summary>
        /// isSDK is set here, before Init runs; Init and every event report check it, so Awake has
        /// to come before any of them.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            isSDK = true;
            UnityCalliOS();
        }
        /// <summary>
        /// Gate for Init and every event report: it starts false and becomes true in Awake.
        /// </summary>
        [HideInInspector]
        public bool isSDK;
        /// <summary>
        /// "__Internal" resolves these entry points from the app's own statically linked native
        /// code, the form used for iOS plugins.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "unityCalliOS")]
        private static extern void unityCalliOS(string str1, string str2);
        [DllImport("__Internal", EntryPoint = "getAdvertisingTrackingAuthority")]
        private static extern void getAdvertisingTrackingAuthority();

        [DllImport("__Internal", EntryPoint = "exitiOS")]
        private static extern void exitiOS();
        /// <summary>
        /// 登录的用户
        /// </summary>
        public LGUser lgUser;

        /// <summary>
        /// 广告缓存有效时间
        /// </summary>
        private const int adCacheValidTime = 3000;
        /// <summary>
        /// 广告超时计时器
        /// </summary>
        private float curTime;
        /// <summary>
        /// 广告是否缓存了
        /// </summary>
        private bool isAdCached;

        /// <summary>
        /// Counts only while an ad is cached and not on screen, so showing an ad pauses the clock.
        /// curTime gains Time.deltaTime in seconds and is compared with adCacheValidTime of 3000,
        /// so a cached ad expires after 3000 seconds (50 minutes) of non-showing time; at 60 fps
        /// that is about 180000 frames.
        /// </summary>
        private void Update()
        {
            if(isAdCached && !Singleton<Tiny.RewardVideoAd>.Instance.isShowingAd)
            {
                curTime += Time.deltaTime;

                if(curTime >= adCacheValidTime)
                {
                    Debug.Log("[SDKManager] 广告缓存失效，重新加载广告");
                    // Clearing both fields first stops the reload from repeating every frame; the
                    // timer starts again only when OnAdCached is next called.
                    curTime = 0;
                    isAdCached = false;
                    //广告缓存失效重新加载广告
                    Singleton<Tiny.RewardVideoAd>.Instance.ReleaseAdObject();
                    Singleton<Tiny.RewardVideoAd>.Instance.LoadAd();
                }
            }
        }

        /// <summary>
        /// SDK入口
        /// </summary>
        public void Init()
        {
            // With isSDK false, neither the SDK nor its global callbacks are set up here.
            if (!isSDK)
            {
                Debug.Log("当前不是Android或者IOS环境，不初始化SDK");
                return;
            }
            InitSDK();
        }

        /// <summary>
        /// 初始化LG SDK
        /// </summary>
        private void InitSDK()
        {
            Debug.Log("初始化SDK");
            Debug.Log("当前sdk版本号 : 2.0.4.1");
            // InitSuccess runs once the SDK reports it has started; the callbacks below are
            // assigned straight after this call, not inside InitSuccess.
            LGSDKCore.Init(InitSuccess);
            //设置登录成功回调
            LGAbsAccount.GlobalLoginSuccessCallback = (user, loginMode) =>
            {
                //登录成功回调,包含登录用户信息，以及登录的不同方式
                Debug.Log("登录成功---openID:" + user.OpenID);
                Debug.Log("登录类型 = " + user.LoginType + "，   登录调用方式 = " + loginMode);
                // Player-state ids run 101 on SDK init success, 102 when Login is called and 103
                // here on login success.
                LoginEvent(user.LoginType);
                PlayerStateEvent(103, "SDK登录成功");
                SDKLoginSuccessEvent();
                // Logs the SDK's device IDs, then sets the analytics user unique ID to this
                // login's OpenID.
                InitEventData(user.OpenID);
                // Stored before the dispatch below so loginSDKSuccess listeners already find
                // lgUser set.
                lgUser = user;
                Singleton<Tiny.SignalManager>.Instance.loginSDKSuccess.Dispatch();
            };
            //设置登录失败回调
            LGAbsAccount.GlobalLoginFailCallback = (code, msg, loginMode) =>
            {
                //登录失败回调，包含登录错误码，以及错误提示
                Debug.Log("登录失败---code:" + code + "---msg:" + msg + "loginMode:" + loginMode);
                // Failures always report logintype_fail as 0; loginMode is only logged.
                LoginFailEvent(code, msg, 0);
            };
            //实名认证的结果回调
            LGAbsRealName.GlobalRealNameFailCallback = (Errno, ErrMsg) =>
            {
                Debug.Log("RealNameVerified OnFail:" + Errno + ",errMsg:" + ErrMsg);
            };
            LGAbsRealName.GlobalRealNameSuccessCallback = (isAdult) =>
            {
                Debug.Log("RealNameVerified onSuc isAdult:" + isAdult);
            };
            //防沉迷命中的回调
            //1.SDK 自动弹出防沉迷弹窗
            //2.游戏可使用返回的防沉迷信息进行自定义的操作
            LGAbsRealName.GlobalAntiAddictionCallback = (result) =>
            {
                Debug.Log(string.Format("TriggerAntiAddiction 是否已经自动弹窗：{0}", result.AutoPopup)
                    + string.Format("-- CanPlayTime : {0}", result.CanPlayTime)
                    + string.Format("-- AutoPopup : {0}", result.AutoPopup));
                // The game quits only when the SDK has already shown its own anti-addiction popup;
                // otherwise CanPlayTime is only logged and play continues.
                if (result.AutoPopup)
                {
                    Debug.Log("防沉迷弹窗已自动弹出，游戏可关闭应用");
                    Application.Quit();
                }
            };
        }
        /// <summary>
        /// 初始化成功回调
        /// </summary>
        /// <param name="lgInitSuccessInfo"></param>
        private static void InitSuccess(LGInitSuccessInfo lgInitSuccessInfo)
        {
            Debug.Log("初始化成功");
            Debug.Log("deviceID = " + lgInitSuccessInfo.DeviceID + "--installID =  " + lgInitSuccessInfo.InstallID + "--ssID = " + lgInitSuccessInfo.SsID + "--userUniqueID=" + lgInitSuccessInfo.UserUniqueID);
            Debug.Log("[SDKManager] SDK初始化完毕预加载缓存广告");
            // A rewarded ad is preloaded as soon as the SDK is ready; the expiry timer in Update
            // starts only once OnAdCached is called.
            Singleton<Tiny.RewardVideoAd>.Instance.LoadAd();
            // This callback is static, so it reaches the component through Instance.
            Instance.InitEvent();
            Instance.PlayerStateEvent(101, "SDK初始化成功");
        }

        /// <summary>
        /// SDK登录
        /// </summary>
        public void Login()
        {
            Debug.Log("[SDKManager] 登录");
            // NormalLogin only starts the flow; the result is handled by the global success and
            // fail callbacks set in InitSDK, so InitSDK must have run for this class to react.
            LGSDKAccount.AccountService.NormalLogin();
            PlayerStateEvent(102, "调用SDK登录");
            ClickSDKLoginEvent();
        }
        /// <summary>
        /// 广告缓存成功
        /// </summary>
        public void OnAdCached()
        {
            Debug.Log("[SDKManager] 广告缓存成功，开始计时处理");
            // Restarting from zero each time gives every newly cached ad the full 3000-second
            // window.
            curTime = 0;
            isAdCached = true;
        }
        #region SDK事件上报
        /// <summary>
        /// 初始化事件上报
        /// </summary>
        public void InitEventData(string uniqueID)
        {
            Debug.Log("GetDid:" + LGSDKCore.AppLogService.GetDid());
            Debug.Log("GetIid:" + LGSDKCore.AppLogService.GetIid());
            Debug.Log("GetOpenUdid:" + LGSDKCore.AppLogService.GetOpenUdid());
            Debug.Log("GetSsid:" + LGSDKCore.AppLogService.GetSsid());
            Debug.Log("GetUdid:" + LGSDKCore.AppLogService.GetUdid());
            Debug.Log("GetClientUdid:" + LGSDKCore.AppLogService.GetClientUdid());
            Debug.Log("GetUserUniqueID:" + LGSDKCore.AppLogService.GetUserUniqueID());
            Debug.Log("AbConfig:" + LGSDKCore.AppLogService.GetAbConfig("key", "defaultValue"));

            // The SDK's IDs are only logged; the one value written is the user unique ID passed in
            // by the login callback.
            LGSDKCore.AppLogService.Android_Flush();

            LGSDKCore.AppLogService.SetUserUniqueID(uniqueID);
        }
        /// <summary>
        /// 初始化事件上报
        /// </summary>
        public void InitEvent()
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 初始化事件上报");
            // Called from InitSuccess, so this report goes out only after the SDK has started.
            JsonData json = new JsonData();
            json["initid"] = 1;
            json["initname"] = "初始化";
            json["initresult"] = 0;

            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_init", json.ToJson());
        }

        /// <summary>
        /// 登录事件上报
        /// </summary>
        public void LoginEvent(LGLoginType loginType)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 登录事件上报");
            string type = "";
            // Login types not listed below leave type as an empty string, which is still reported.
            switch (loginType)
            {
                case LGLoginType.LOGIN_TYPE_VISITOR:
                    type = "游客";
                    break;
                case LGLoginType.LOGIN_TYPE_DY:
                    type = "抖音授权";
                    break;
                case LGLoginType.LOGIN_TYPE_PHONE:
                    type = "手机号";
                    break;
                case LGLoginType.LOGIN_TYPE_APPLE:
                    type = "苹果方式";
                    break;
            }
            JsonData json = new JsonData();
            json["logintype"] = type;

            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_login", json.ToJson());
        }

        /// <summary>
        /// 登出事件上报
        /// </summary>
        public void LogoutEvent(int onlinetime)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 登出事件上报");
            JsonData json = new JsonData();
            // The value is sent as given; this class does not measure online time itself.
            json["onlinetime"] = onlinetime;
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_logout", json.ToJson());
        }

        /// <summary>
        /// 新手引导事件上报
        /// </summary>
        public void GuideEvent(int guideId, string guideDesc)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 新手引导事件上报");
            JsonData json = new JsonData();
            json["guideid"] = guideId;
            json["guidedesc"] = guideDesc;
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_guide", json.ToJson());
        }

        /// <summary>
        /// 等级升级事件上报
        /// </summary>
        public void LevelUpEvent(int aflevel, int beflevel)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 等级升级事件上报");
            JsonData json = new JsonData();
            // aflevel is the new level and beflevel the old one; GlobalServer passes them in that
            // order.
            json["aflevel"] = aflevel;
            json["beflevel"] = beflevel;
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_levelup", json.ToJson());
        }

        /// <summary>
        /// 广告位展示事件上报
        /// </summary>
        public void AdButtonShowEvent(string adTypeId)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 广告位展示事件上报");
            // The four ad events share ad_type, ad_position, ad_position_type and rit_id. rit_id
            // is read from RewardVideoAd at report time, so it carries whatever ad id that object
            // holds then.
            JsonData json = new JsonData();
            json["ad_type"] = "激励视频";
            json["ad_position"] = adTypeId.ToString();
            json["ad_position_type"] = "无";
            json["rit_id"] = Singleton<Tiny.RewardVideoAd>.Instance.GetAdId();
            Debug.Log("[SDKManager] json = " + json.ToJson());            
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_button_show", json.ToJson());
        }

        /// <summary>
        /// 广告位点击事件上报
        /// </summary>
        public void AdClickEvent(string adTypeId)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 广告位点击事件上报");
            JsonData json = new JsonData();
            json["ad_type"] = "激励视频";
            json["ad_position"] = adTypeId.ToString();
            json["ad_position_type"] = "无";
            json["rit_id"] = Singleton<Tiny.RewardVideoAd>.Instance.GetAdId();
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_button_click", json.ToJson());
        }

        /// <summary>
        /// 广告观看事件上报
        /// </summary>
        public void AdShowEvent(string adTypeId)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 广告观看事件上报");
            JsonData json = new JsonData();
            json["ad_type"] = "激励视频";
            json["ad_position"] = adTypeId.ToString();
            json["ad_position_type"] = "无";
            json["rit_id"] = Singleton<Tiny.RewardVideoAd>.Instance.GetAdId();
            // Only the show event adds the two scene fields, both set to fixed text.
            json["rit_scene"] = "无";
            json["rit_scene_describe"] = "无";
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_show", json.ToJson());
        }

        /// <summary>
        /// 广告观看结束事件上报
        /// </summary>
        public void AdShowEndEvent(string adTypeId)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 广告观看结束事件上报");
            JsonData json = new JsonData();
            json["ad_type"] = "激励视频";
            json["ad_position"] = adTypeId.ToString();
            json["ad_position_type"] = "无";
            json["rit_id"] = Singleton<Tiny.RewardVideoAd>.Instance.GetAdId();
            // result is always the fixed success text; this method has no failure variant.
            json["result"] = "成功";
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_show_end", json.ToJson());
        }

        /// <summary>
        /// 登录失败事件上报
        /// </summary>
        public void LoginFailEvent(int errno, string errmsg, int logintype_fail)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 登录失败事件上报");
            JsonData json = new JsonData();
            // Called from the login fail callback with the SDK's code and message.
            json["errno"] = errno;
            json["errmsg"] = errmsg;
            json["logintype_fail"] = logintype_fail;
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_loginfail", json.ToJson());
        }

        /// <summary>
        /// 玩家状态事件上报
        /// </summary>
        public void PlayerStateEvent(int stateId, string stateDesc)
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 玩家状态事件上报");
            JsonData json = new JsonData();
            // Callers choose stateId and stateDesc; within this class the values sent are 101, 102
            // and 103.
            json["stateid"] = stateId;
            json["statedesc"] = stateDesc;
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_playerstate", json.ToJson());
        }

        /// <summary>
        /// 点击SDK登录事件上报
        /// </summary>
        public void ClickSDKLoginEvent()
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 点击SDK登录事件上报");
            JsonData json = new JsonData();
            // The click, SDK-success, game-success, loading and main-city events all share this
            // state/desc shape with state fixed at 1, and differ only in description and event
            // name.
            json["state"] = 1;
            json["desc"] = "点击SDK登录";
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_clicksdklogin", json.ToJson());
        }

        /// <summary>
        /// SDK登录成功事件上报
        /// </summary>
        public void SDKLoginSuccessEvent()
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] SDK登录成功事件上报");
            JsonData json = new JsonData();
            json["state"] = 1;
            json["desc"] = "SDK登录成功";
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_sdkloginsuccess", json.ToJson());
        }

        /// <summary>
        /// 游戏登录成功事件上报
        /// </summary>
        public void GameLoginSuccessEvent()
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 游戏登录成功事件上报");
            JsonData json = new JsonData();
            json["state"] = 1;
            json["desc"] = "游戏登录成功";
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_gameloginsuccess", json.ToJson());
        }

        /// <summary>
        /// 进入Loading事件上报
        /// </summary>
        public void EnterLoadingEvent()
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 进入Loading事件上报");
            JsonData json = new JsonData();
            json["state"] = 1;
            json["desc"] = "进入Loading";
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_enterloading", json.ToJson());
        }

        /// <summary>
        /// 进入主界面事件上报
        /// </summary>
        public void EnterMainCityEvent()
        {
            if (!isSDK)
                return;
            Debug.Log("[SDKManager] 进入主界面事件上报");
            JsonData json = new JsonData();
            json["state"] = 1;
            json["desc"] = "进入主界面";
            Debug.Log("[SDKManager] json = " + json.ToJson());
            LGSDKCore.AppLogService.OnEventV3("ohayoo_game_entermaincity", json.ToJson());
        }
        #endregion
        #region iOS 原生交互

        /// <summary>
        /// 让原生初始化完毕
        /// </summary>
        public void UnityCalliOS()
        {
        }
        /// <summary>
        /// 获取idfa权限
        /// </summary>
        public void GetAdvertisingTrackingAuthority()
        {
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void ExitiOS()
        {
        }

        /// <summary>
        /// ios调用unity
        /// </summary>
        /// <param name="str"></param>
        public void iOSCallUnity(string str)
        {
            // The incoming string is only logged.
            Debug.Log("IOS调用Unity str = " + str);
        }

        /// <summary>
        /// 显示idfa引导
        /// </summary>
        /// <param name="str"></param>
        public void showIDFAGuide(string str)
        {
            Debug.Log("IOS调用Unity showIDFAGuide");
            // The string argument is not read; showIDFAGuide and hideIDFAGuide differ only in the
            // flag sent on ShowHideIDFAGuide, true to show and false to hide.
            Singleton<Tiny.SignalManager>.Instance.ShowHideIDFAGuide.Dispatch(true);
        }
        /// <summary>
        /// 隐藏idfa引导
        /// </summary>
        /// <param name="str"></param>
        public void hideIDFAGuide(string str)
        {
            Debug.Log("IOS调用Unity hideIDFAGuide");
            Singleton<Tiny.SignalManager>.Instance.ShowHideIDFAGuide.Dispatch(false);
        }

        #endregion

    }
}
